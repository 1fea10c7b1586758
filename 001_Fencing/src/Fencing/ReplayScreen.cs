/*
 * Lets the player skip a replay by tapping or pressing Escape. When less than FeplayTime remains
 * in an arena replay, it starts a fade-in once. When that fade completes, FadeOutCompleted calls
 * Skip(true), which stops the replay and its sounds and fades back out.
 */
using DarkTonic.MasterAudio;
using PestelLib.Replay;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class ReplayScreen : MonoBehaviour
	{
		private const float FeplayTime = 0.55f;

		[Dependency]
		private readonly ReplayManager _replayManager = null;

		[Dependency]
		private readonly Gui _gui = null;

		[Dependency]
		private readonly FadeEffect _fadeEffect = null;

		[Dependency]
		private readonly GameBBMediator _mediator = null;

		private bool _hidingScreen;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		private void OnDestroy()
		{
			_fadeEffect.OnFadeComplete -= FadeOutCompleted;
		}

		private void OnEnable()
		{
			_hidingScreen = false;
			_fadeEffect.OnFadeComplete += FadeOutCompleted;
			
			MasterAudio.PlaySound("ReplaySound");
		}

		private void OnDisable()
		{
			_fadeEffect.OnFadeComplete -= FadeOutCompleted;
		}

		public void Skip(bool withFadeOut = false)
		{
			// Removing the handler first keeps later fade completions from calling Skip again
			// until OnEnable resubscribes.
			_fadeEffect.OnFadeComplete -= FadeOutCompleted;
			_replayManager.StopReplay();

			MasterAudio.StopAllOfSound("ReplaySound");
			ReplayCameraController.StopSoundsOnReplay();

			if (withFadeOut)
			{
				_fadeEffect.FadeOut(0.5f, true);
			}
		}

		private void FadeOutCompleted()
		{
			Skip(true);
		}

		private void Update()
		{
			var tap = false;
			// Only touches that began this frame count, so holding a finger down does not skip
			// repeatedly.
			var touchesCount = Input.touchCount;
			for (var i = 0; i < touchesCount; i++)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					tap = true;
					break;
				}
			}
			tap = tap || Input.GetKeyDown(KeyCode.Escape);

			// Taps are ignored while any dialog is visible.
			if (tap && !_gui.AnyVisibleDialog)
			{
				Skip(true);
			}

			// _hidingScreen limits this to one fade-in per enable.
			if (_mediator.IsInArena && _replayManager.TimeToFinishReplay < FeplayTime && !_hidingScreen)
			{
				_fadeEffect.FadeIn(0.5f, false);
				_hidingScreen = true;
			}
		}
	}
}
