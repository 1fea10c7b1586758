/*
 * Choices for which way a binding copies values between model and view.
 */
namespace UiData
{
	public enum UIBindingDirection
	{
		TwoWay,
		ModelToViewOnly,
		ViewToModelOnly
	}
}
