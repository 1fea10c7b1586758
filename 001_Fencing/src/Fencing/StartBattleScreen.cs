/*
 * Intro overlay for a round. It shows the round number counted from 1, plays the tutorial or
 * standard clip and hides itself after a delay. Suspend pauses both the clip and the hide timer;
 * resuming replays the clip and restarts the full delay.
 */
using System.Collections;
using UiData;
using UnityEngine;

namespace Fencing
{
	public class StartBattleScreen : BaseScreenModel
	{
		[SerializeField]
		private AnimationClip _standardAnim;

		[SerializeField]
		private AnimationClip _tutorialAnim;
		
		private StartRoundContext _viewModel;
		private Animation _animation;
		private float _time;
		private RoundLogicBase _round;
		private bool _isSuspended;

		private Coroutine _routine;

		private void Awake ()
		{
			_viewModel = new StartRoundContext ();
			_animation = GetComponent<Animation>();
			GetComponent<UIRootContext> ().SetContext (_viewModel);
		}

		public void Init(RoundLogicBase roundLogic)
		{
			InitParent();
			_round = roundLogic;
			// RoundIdx counts from zero, so index 0 is shown as round 1.
			_viewModel.RoundNum = roundLogic.RoundIdx + 1;
			_routine = StartCoroutine(HideScreen());
		    if (_round.IsTutorial())
		    {
                _animation.Play(_tutorialAnim.name);
		    }
		    else
		    {
                _animation.Play(_standardAnim.name);
		    }
		}

		public void Suspend(bool isSuspend)
		{
			// A repeated call with the same state does nothing, so resuming twice does not start a
			// second hide timer.
			if (_isSuspended == isSuspend) return;
			_isSuspended = isSuspend;
			_viewModel.IsSuspended = _isSuspended;
			if (_isSuspended)
			{
				_animation.Stop();
				if (_routine != null)
				{
					StopCoroutine(_routine);
				}
			}
			else
			{
                if (_round.IsTutorial())
                {
                    _animation.Play(_tutorialAnim.name);
                }
                else
                {
                    _animation.Play(_standardAnim.name);
                }
				_routine = StartCoroutine(HideScreen());
			}
		}

		private IEnumerator HideScreen()
		{
		    // Tutorial rounds hide after 1 second, and all other rounds after 2.5 seconds.
		    if (_round.IsTutorial())
		    {
		        yield return new WaitForSeconds(1.0f);
		    }
		    else
		    {
		        yield return new WaitForSeconds(2.5f);
		    }
			Hide();
		}

	}
}
