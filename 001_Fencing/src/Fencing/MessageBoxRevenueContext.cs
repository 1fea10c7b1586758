/*
 * View-model for the reward pop-up: a nested RevenueContext, starting null, plus three bindable
 * flags starting false, IsLocker, ShowAsReward and SkipDisabled. Each plain property reads and
 * writes the underlying VariableContext or Property, so setting it updates anything bound to the
 * exposed object.
 */
namespace Fencing
{
	using UiData;

	public class MessageBoxRevenueContext : MessageBoxContext
	{
		/// <summary>
		/// This field is public so bindings can reach the nested revenue view-model; Revenue is a
		/// shorthand for its Value.
		/// </summary>
		public readonly VariableContext<RevenueContext> RevenueEzVariableContext = new VariableContext<RevenueContext>(null);

		private readonly Property<bool> _privateIsLockerProperty = new Property<bool>(default(bool));

		private readonly Property<bool> _privateShowAsRewardProperty = new Property<bool>(default(bool));

		private readonly Property<bool> _privateSkipDisabledProperty = new Property<bool>(default(bool));

		public MessageBoxRevenueContext(object model) : base(model)
		{
		}

		public RevenueContext Revenue
		{
			get
			{
				return this.RevenueEzVariableContext.Value;
			}

			set
			{
				this.RevenueEzVariableContext.Value = value;
			}
		}

		public Property<bool> IsLockerProperty
		{
			get
			{
				return this._privateIsLockerProperty;
			}
		}

		public bool IsLocker
		{
			get
			{
				return this.IsLockerProperty.GetValue();
			}

			set
			{
				this.IsLockerProperty.SetValue(value);
			}
		}

		public Property<bool> ShowAsRewardProperty
		{
			get
			{
				return this._privateShowAsRewardProperty;
			}
		}

		public bool ShowAsReward
		{
			get
			{
				return this.ShowAsRewardProperty.GetValue();
			}

			set
			{
				this.ShowAsRewardProperty.SetValue(value);
			}
		}

		public Property<bool> SkipDisabledProperty
		{
			get
			{
				return this._privateSkipDisabledProperty;
			}
		}

		/// <summary>
		/// MessageBoxRevenueScreen routes Escape to OnPressB instead of OnPressA when this is true.
		/// </summary>
		public bool SkipDisabled
		{
			get
			{
				return this.SkipDisabledProperty.GetValue();
			}

			set
			{
				this.SkipDisabledProperty.SetValue(value);
			}
		}
	}
}
