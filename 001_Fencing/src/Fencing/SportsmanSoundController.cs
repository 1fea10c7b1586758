/*
 * Plays a sportsman's footstep and weapon-whoosh sounds at its own position, driven by events from
 * its SportsmanConstructor's animation sound dispatcher. Each model change reruns TryInit, so the
 * current dispatcher gets hooked. Footsteps go through the replayable events queue while the
 * whoosh plays directly, and both are skipped when the constructor is not visible.
 */
using DarkTonic.MasterAudio;
using PestelLib.Replay;
using UnityDI;

namespace Fencing
{
	public class SportsmanSoundController : InitableMonoBehaviour
	{
		[Dependency]
		private SportsmanConstructor _constructor;

		[Dependency]
		private ReplayableEventsQueue _replayableEventsQueue;

		protected override void SafeStart()
		{
			_constructor.SubscribeOnModelChanged(TryInit);
		}

		private void TryInit()
		{
			// Returns without subscribing when the current model has no dispatcher.
			AnimEventSoundDispatcher constr = _constructor.AnimEventSoundDispatcher;
			if (constr == null)
			{
				return;
			}
			constr.OnStepSoft += PlayStepSoft;
			constr.OnStepHard += PlayStepHard;
			constr.OnStepNorm += PlayStepNorm;
			constr.OnWeaponWhoosh += PlayWeaponWhoosh;
		}

		private void PlayStepSoft()
		{
			PlayReplayableSound("StepSoft");
		}

		private void PlayStepHard()
		{
			PlayReplayableSound("StepHard");
		}

		private void PlayStepNorm()
		{
			PlayReplayableSound("StepNorm");
		}

		private void PlayWeaponWhoosh()
		{
			PlaySimpleSound("WeaponWhoosh");
		}

		private void PlayReplayableSound(string soundName)
		{
			if (!_constructor.IsVisible())
			{
				return;
			}

			_replayableEventsQueue.ProcessEvent(() => { MasterAudio.PlaySound3DAtVector3(soundName, transform.position); },
				() => { }, () => { }, null);
		}

		private void PlaySimpleSound(string soundName)
		{
			if (!_constructor.IsVisible())
			{
				return;
			}

			MasterAudio.PlaySound3DAtVector3(soundName, transform.position);
		}

		private void OnDestroy()
		{
			if (_constructor != null)
			{
				_constructor.UnsubscribeOnModelChanged(TryInit);
			}
		}
	}
}
