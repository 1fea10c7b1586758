/*
 * Round-start overlay that shows the round number and tutorial flag. It keeps the HUD focused
 * while its animation plays, then releases focus and hides.
 */
using System;
using System.Collections;
using UiData;
using UnityEngine;

namespace Fencing
{
	[RequireComponent (typeof(Animation))]
	public class StartRoundScreen : BaseScreenModel
	{
		private StartRoundContext _viewModel;
		private Animation _animation;
		private float _time;

		/// <summary>
		/// Starts as an empty delegate, so ResetSportsmans can call it when nothing is subscribed.
		/// </summary>
		public Action<StartRoundScreen> OnResetSportsmans = delegate {};

		private void Awake ()
		{
			_viewModel = new StartRoundContext ();
			GetComponent<UIRootContext> ().SetContext (_viewModel);
			_animation = GetComponent<Animation>();
			// The hide delay is the length of the default clip.
			_time = _animation.clip.length;
		}

		public void Init(RoundLogicBase roundLogic)
		{
			InitParent();
			_viewModel.RoundNum = roundLogic.RoundIdx + 1;
			_viewModel.IsTutorial = roundLogic.IsTutorial();
			StartCoroutine(HideScreen());
			Gui.FocusScreen<HUDScreen>();
		}

		public void ResetSportsmans()
		{
			OnResetSportsmans(this);
		}

		private IEnumerator HideScreen()
		{
			yield return new WaitForSeconds(_time);
			Gui.ResetFocusScreen(false);
			Hide();
		}
	}
}
