/*
 * Builds a LockerContext for a locker id from the locker definitions and the locker module's
 * current state. On click it opens a message box with the context's message. Update takes one of
 * three paths. If the id matches the cached definition, it refreshes only the locked flag. If no
 * definition exists, it marks the context unlocked. Otherwise it loads the new definition's lock
 * state, message and level.
 */
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicBase;
using UnityDI;

namespace Fencing
{
	public class LockerModel
	{
		public LockerModel(string lockerId)
		{
			this._sharedLogicCore = ContainerHolder.Container.Resolve<SharedLogicCore>(null);
			this._viewModel = new LockerContext(this);
			this.Update(lockerId);
		}

		public void Update(string lockerId)
		{
			// Same id as the cached definition: only the lock state can have changed, so the
			// message and level are left as they are.
			if (this._lockerDef != null && this._lockerDef.Id == lockerId)
			{
				this._viewModel.Locked = this._sharedLogicCore.Context.LockerModule.IsLocked(lockerId);
			}
			else if (!this._sharedLogicCore.Defs.LockerDefsById.TryGetValue(lockerId, out this._lockerDef))
			{
				// An id without a definition counts as unlocked. The earlier message and level
				// stay, and _lockerDef is overwritten by the failed lookup.
				this._viewModel.Locked = false;
			}
			else
			{
				this._viewModel.Locked = this._sharedLogicCore.Context.LockerModule.IsLocked(lockerId);
				this._viewModel.Message = this._lockerDef.Message;
				if (this._lockerDef.Level > 0)
				{
					LocalizationData localizationData = ContainerHolder.Container.Resolve<LocalizationData>(null);
					// A positive level replaces the definition's message with the localized
					// locked_by_level text, formatted with the level as argument 0.
					this._viewModel.Message = string.Format(localizationData.Get("locked_by_level"), this._lockerDef.Level);
					this._viewModel.LockedByLevel = true;
					this._viewModel.Level = this._lockerDef.Level;
				}
			}
		}

		public LockerContext ViewModel
		{
			get
			{
				return this._viewModel;
			}
		}

		[BindableMethod]
		public void OnClick()
		{
			MessageBoxScreen.Show("unlock_caption", this._viewModel.Message, "common_yes", null, null, null, null, "CoachHintScreen");
		}

		private SharedLogicCore _sharedLogicCore;

		private readonly LockerContext _viewModel;

		private LockerDef _lockerDef;
	}
}
