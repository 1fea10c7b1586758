/*
 * Chooses whether a binding starts from the model's value or the view's.
 */
namespace UiData
{
	public enum UIBindingInitialValue
	{
		TakeFromModel,
		TakeFromView
	}
}
