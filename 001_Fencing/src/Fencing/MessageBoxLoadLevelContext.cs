/*
 * View-model for the level-loading pop-up that adds a bindable IsLoading flag, starting false;
 * IsLoading reads and writes the same Property that IsLoadingProperty exposes.
 */
namespace Fencing
{
	public class MessageBoxLoadLevelContext : MessageBoxContext
	{
		private readonly UiData.Property<bool> _privateIsLoadingProperty = new UiData.Property<bool>(false);

		public MessageBoxLoadLevelContext(object model) : base(model)
		{
		}

		public UiData.Property<bool> IsLoadingProperty
		{
			get
			{
				return this._privateIsLoadingProperty;
			}
		}

		public bool IsLoading
		{
			get
			{
				return this.IsLoadingProperty.GetValue();
			}

			set
			{
				this.IsLoadingProperty.SetValue(value);
			}
		}
	}
}
