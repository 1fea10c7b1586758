/*
 * Holds rating display values as observable UiData properties: a division icon as text, the rating
 * number and the count of played games. Each typed accessor reads or writes its private Property
 * object, which the matching Property getter exposes unchanged. There is no Model reference, and
 * no value is derived from another.
 */
namespace Fencing
{
	public class RatingContext : UiData.Context
	{
		private readonly UiData.Property<string> _privateDivisionIconProperty = new UiData.Property<string>(false);

		private readonly UiData.Property<int> _privateRatingProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<int> _privatePlayedGamesProperty = new UiData.Property<int>(false);

		public UiData.Property<string> DivisionIconProperty
		{
			get
			{
				return this._privateDivisionIconProperty;
			}
		}

		public string DivisionIcon
		{
			get
			{
				return this.DivisionIconProperty.GetValue();
			}
			set
			{
				this.DivisionIconProperty.SetValue(value);
			}
		}

		public UiData.Property<int> RatingProperty
		{
			get
			{
				return this._privateRatingProperty;
			}
		}

		public int Rating
		{
			get
			{
				return this.RatingProperty.GetValue();
			}
			set
			{
				this.RatingProperty.SetValue(value);
			}
		}

		public UiData.Property<int> PlayedGamesProperty
		{
			get
			{
				return this._privatePlayedGamesProperty;
			}
		}

		public int PlayedGames
		{
			get
			{
				return this.PlayedGamesProperty.GetValue();
			}
			set
			{
				this.PlayedGamesProperty.SetValue(value);
			}
		}
	}
}
