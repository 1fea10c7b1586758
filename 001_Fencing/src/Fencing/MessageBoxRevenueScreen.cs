/*
 * Reward pop-up that shows a RevenueDef as a RevenueContext and plays a jingle from an animation
 * event. SetRevenue records stat events for certain locker ids and sets the locker, reward and
 * skip flags. For PvP quests it shows the rating reward raised by the player's rating perk. Escape
 * triggers OnPressA or OnPressB depending on SkipDisabled, and ShareOnFB posts the reward
 * description through Facebook.
 */
namespace Fencing
{
	using System.Collections;
	using System.Linq;

	using DarkTonic.MasterAudio;

	using FacebookIntegration;

	using PestelLib.Localization;
	using PestelLib.SharedLogic;
	using PestelLib.SharedLogic.Defs;
	using PestelLib.UI;
	using S;

	using UiData;

	using UnityDI;

	using UnityEngine;

	public class MessageBoxRevenueScreen : MessageBoxScreen
	{
		[Dependency]
		private SharedLogicCore _sharedLogicCore;

		[Dependency]
		private FacebookLogin _facebookLogin;

		[Dependency]
		private LocalizationData _localizationData;

		[Dependency]
		private UIVolumeControl _volumeControl;

		[Dependency]
		private IFencingStats _fencingStats;

		[SerializeField]
		private string _jingleSound;

		private QuestDef _questDef;

		protected override void Start()
		{
			base.Start();

			this.BuildDependencies();
		}

		protected override void CreateContext()
		{
			this._context = new MessageBoxRevenueContext(this);
		}

		protected override void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && this.IsAutoHide)
			{
				if (((MessageBoxRevenueContext)this._context).SkipDisabled)
				{
					this.OnPressB();
				}
				else
				{
					this.OnPressA();
				}
			}
		}

		public void SetRevenue(RevenueDef revenueDef)
		{
			// SetRevenue can be called on a screen just returned by Show, before Start has
			// injected dependencies, so it injects them itself while _sharedLogicCore is still
			// null.
			if (this._sharedLogicCore == null)
			{
				this.BuildDependencies();
			}

			if (revenueDef.LockerId == "Lvl_lock_2")
			{
				this._fencingStats.BlueEagleHelm();
			}

			if (revenueDef.LockerId == "Lvl_lock_3")
			{
				this._fencingStats.BlueEagleJacket();
			}

			MessageBoxRevenueContext viewModel = (MessageBoxRevenueContext)this._context;
			viewModel.IsLocker = false;
			viewModel.SkipDisabled = (revenueDef.LockerId == "sword") || (revenueDef.LockerId == "cross_helm");
			// ShowAsReward holds only when there is no locker id, while IsLocker also turns on for
			// a property id alone.
			viewModel.ShowAsReward = string.IsNullOrEmpty(revenueDef.LockerId);
			if (!string.IsNullOrEmpty(revenueDef.LockerId) || !string.IsNullOrEmpty(revenueDef.PropertyId))
			{
				viewModel.IsLocker = true;
			}

			viewModel.Revenue = new RevenueModel(revenueDef).ViewModel;
			// The first quest paying this revenue decides the PvP bonus; revenues with no quest
			// stop here.
			this._questDef = this._sharedLogicCore.Defs.Quests.FirstOrDefault(x => x.RevenueId == revenueDef.Id);
			if (this._questDef == null)
			{
				return;
			}

			if (this._questDef.QuestClass == QuestClass.PvpQuest)
			{
				var perk = this._sharedLogicCore.Context.PerkModule.GetPercCoeff(PerkType.PerkBoostRatingInPvp);
				// The perk value is truncated when added; for example, PRating 20 with a 5.7
				// coefficient shows "25".
				if (perk.HasValue && revenueDef.PRating > 0)
				{
					viewModel.Revenue.Description = (revenueDef.PRating + (int)perk.Value).ToString();
				}
			}
		}

		private void BuildDependencies()
		{
			ContainerHolder.Container.BuildUp<MessageBoxRevenueScreen>(this);
		}

		public static MessageBoxRevenueScreen ShowRevenueMessageBoxScreen(string prefab = "RewardSplashScreen")
		{
			MessageBoxRevenueScreen messageBoxScreen = ContainerHolder.Container.Resolve<Gui>().Show<MessageBoxRevenueScreen>(prefab, GuiScreenType.ANIMATED_POP);
			return messageBoxScreen;
		}

		public void OnAnimEventPlayJingle()
		{
			if (string.IsNullOrEmpty(this._jingleSound))
			{
				return;
			}

			this.StartCoroutine(this.PlayJingle());
		}

		private IEnumerator PlayJingle()
		{
			// Ducks the ambient group to at most 0.5 or the music volume, whichever is lower, over
			// 0.3 s during the jingle, then restores the music volume. For example, music 0.8 dips
			// to 0.5 and returns to 0.8, while music 0 stays at 0.
			MasterAudio.FadeSoundGroupToVolume("MainMenuAmbient", Mathf.Min(.5f, this._volumeControl.Music), .3f);
			yield return MasterAudio.PlaySoundAndWaitUntilFinished(this._jingleSound);
			if (this._volumeControl.Music > 0)
			{
				MasterAudio.FadeSoundGroupToVolume("MainMenuAmbient", this._volumeControl.Music, .3f);
			}
		}

		[BindableMethod]
		public void ShareOnFB()
		{
			string description = ((MessageBoxRevenueContext)this._context).Revenue.Description;
			this._facebookLogin.Share(this._localizationData.Get("share_prize_cap"), string.Format(this._localizationData.Get("share_prize_desc"), this._localizationData.Get(description)), this._localizationData.Get("share_prize_img"));
		}
	}
}
