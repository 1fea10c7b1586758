namespace Analytics
{
	// Specify user gender
	public enum UserGender
	{
		/// <summary>
		/// None is 0, so a default-initialised value means no gender was given.
		/// </summary>
		None   = 0,
		Male   = 1,
		Female = 2
	}
}
