/*
 * Drives the arena-wide bout audio on MasterAudio buses: crowd and environment volume at battle
 * prepare, the intro crowd fade-in and crossfade to the bout loop, and judge voice-overs each
 * round. It also plays hit, point and head-impact cues for both fencers, handles pause, and starts
 * the post-replay loop. SafeStart injects the dependencies and subscribes to mediator, fencer,
 * attack, camera, pause and replay events, and OnDestroy removes those subscriptions. The
 * head-impact handler and the hit coroutine share the _onHelmDamaged flag. Gameplay buses start
 * silenced until the intro unmutes them.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using UnityDI;
using UnityEngine;
using PestelLib.Replay;

namespace Fencing
{
	public class ArenaSoundController : InitableMonoBehaviour
	{
		[SerializeField]
		private string _crowdSoundIntro;

		[SerializeField]
		private float _introSoundVolume = 1.0f;

		[SerializeField]
		private string _crowdSoundBout;

		[SerializeField]
		private float _boutSoundVolume = 1.0f;

		[SerializeField]
		private string _customGotHit;

		[SerializeField]
		private string _customMadeHit;

		[SerializeField]
		private string _customDefeat;

		[SerializeField]
		private string _customWin;

		[Dependency]
		private GameBBMediator _gameMediator;

		[Dependency("Player")]
		private Player _player;

		[Dependency("Player")]
		private PlayerAttack _playerAttack;

		[Dependency("Opponent")]
		private AISportsman _opponent;

		[Dependency("Opponent")]
		private PlayerAttack _opponentAttack;

		[Dependency]
		private ReplayableEventsQueue _replayableEventsQueue;

		[Dependency]
		private IntroCamera _introCamera;

		[Dependency]
		private GamePause _gamePause;

		[Dependency]
		private UIVolumeControl _volumeControl;

		[Dependency]
		private ReplayManager _replayManager;

		/// <summary>
		/// Set by a head-hitbox impact so that the replayable hit sound in PlayHitSound is skipped;
		/// PlayHitSound clears it after its 0.15 s wait.
		/// </summary>
		private bool _onHelmDamaged;

		protected override void SafeStart()
		{
			// Fills the [Dependency] fields from the shared container; every subscription below
			// relies on them.
			ContainerHolder.Container.BuildUp(this);

			if (_gameMediator == null)
			{
				Debug.LogError("_gameMediator == null");
			}
			_gameMediator.OnBattlePrepare += OnBattlePrepare;
			_gameMediator.OnRoundPrepare += RoundStart;
			_gameMediator.OnBattleEnd += OnBattleEnd;
			_gameMediator.OnPrepareToCleanUpBattle += OnPrepareToCleanUpBattle;

			if (_player == null)
			{
				Debug.LogError("_player == null");
			}
			_player.OnPointsChanged += OnPlayerPointsChanged;
			_player.OnHitsChanged += OnPlayerHit;

			if (_opponent == null)
			{
				Debug.LogError("_opponent == null");
			}
			_opponent.OnPointsChanged += OnOpponentPointsChanged;
			_opponent.OnHitsChanged += OnOpponentHit;

			if (_playerAttack == null)
			{
				Debug.LogError("_playerAttack == null");
			}
			_playerAttack.OnDealDamage += OnPlayerDealDamage;

			if (_opponentAttack == null)
			{
				Debug.LogError("_opponentAttack == null");
			}
			_opponentAttack.OnDealDamage += OnOpponentDealDamage;

			if (_introCamera == null)
			{
				Debug.LogError("_introCamera == null");
			}
			_introCamera.OnStart += OnIntroStart;
			_introCamera.OnEnd += OnIntroEnd;

			if (_gamePause == null)
			{
				Debug.LogError("_gamePause == null");
			}
			_gamePause.OnPauseToggle += OnGamePauseToggle;

			if (_replayManager == null)
			{
				Debug.LogError("_replayManager == null");
			}

			_replayManager.OnReplayEnd += ReplayManagerOnOnReplayEnd;

			// Starts with crowd and environment stopped and characters muted; OnIntroStart unmutes
			// the character and environment buses.
			MuteGameplay();
		}

		private void OnDestroy()
		{
			if (_player != null)
			{
				_player.OnHitsChanged -= OnPlayerHit;
				_player.OnPointsChanged -= OnPlayerPointsChanged;
			}

			if (_opponent != null)
			{
				_opponent.OnHitsChanged -= OnOpponentHit;
				_opponent.OnPointsChanged -= OnOpponentPointsChanged;
			}

			if (_gameMediator != null)
			{
				_gameMediator.OnBattlePrepare -= OnBattlePrepare;
				_gameMediator.OnRoundPrepare -= RoundStart;
				_gameMediator.OnBattleEnd -= OnBattleEnd;
				_gameMediator.OnPrepareToCleanUpBattle -= OnPrepareToCleanUpBattle;
			}

			if (_introCamera != null)
			{
				_introCamera.OnStart -= OnIntroStart;
				_introCamera.OnEnd -= OnIntroEnd;
			}

			if (_gamePause != null)
			{
				_gamePause.OnPauseToggle -= OnGamePauseToggle;
			}

			if (_replayManager != null)
			{
				_replayManager.OnReplayEnd -= ReplayManagerOnOnReplayEnd;
			}

			if (_playerAttack != null)
			{
				_playerAttack.OnDealDamage -= OnPlayerDealDamage;
			}

			if (_opponentAttack != null)
			{
				_opponentAttack.OnDealDamage -= OnOpponentDealDamage;
			}
		}

		private void OnBattlePrepare()
		{
			// Clamps the user's sound setting to at most 1, so a setting of 1.3 gives a bus volume
			// of 1 and 0.6 stays 0.6.
			MasterAudio.SetBusVolumeByName("Crowd", Mathf.Min(_volumeControl.Sound, 1f));
			MasterAudio.SetBusVolumeByName("Environment", Mathf.Min(_volumeControl.Sound, 1f));
		}

		private void OnIntroStart()
		{
			MasterAudio.UnmuteBus("Character");
			MasterAudio.UnmuteBus("Environment");

			if (!string.IsNullOrEmpty(_crowdSoundIntro))
			{
				// Zeroing the group first lets the fade rise from silence to _introSoundVolume
				// over 2 seconds.
				MasterAudio.SetGroupVolume(_crowdSoundIntro, 0f);
				MasterAudio.PlaySound(_crowdSoundIntro);
				MasterAudio.FadeSoundGroupToVolume(_crowdSoundIntro, _introSoundVolume, 2f);
			}
		}

		private void OnIntroEnd()
		{
			// Crossfades only when both group names are set and differ; otherwise the intro crowd
			// sound is left as it is.
			if (!string.IsNullOrEmpty(_crowdSoundIntro) &&
				!string.IsNullOrEmpty(_crowdSoundBout) &&
				_crowdSoundIntro != _crowdSoundBout)
			{
				MasterAudioExtensions.CrossfadeGroups(_crowdSoundIntro, _crowdSoundBout, _boutSoundVolume, 2f);
			}
		}

		private void RoundStart()
		{
			StartCoroutine(DoRoundStart());
		}

		private IEnumerator DoRoundStart()
		{
			// Returns at once when judge voice-overs are off for the current round logic.
			if (!_gameMediator.RoundLogic.IsJudgeVOEnabled())
			{
				yield break;
			}

			// The first round gets the full call: En Garde at 0.3 s, Pret at 1.3 s and Allez at
			// 2.3 s. Later rounds hear only Allez, right away.
			if (_gameMediator.RoundLogic.RoundIdx == 0)
			{
				yield return new WaitForSeconds(0.3f);

				_replayableEventsQueue.ProcessEvent(() => MasterAudio.PlaySound("VO_En_Garde"), () => { },
					() => { }, null);

				yield return new WaitForSeconds(1f);

				_replayableEventsQueue.ProcessEvent(() => MasterAudio.PlaySound("VO_Pret"), () => { },
					() => { }, null);

				yield return new WaitForSeconds(1f);
			}

			_replayableEventsQueue.ProcessEvent(() => MasterAudio.PlaySound("VO_Allez"), () => { },
				() => { }, null);
		}

		private void OnPlayerHit()
		{
			// A change down to 0 hits plays nothing.
			if (_player.Hits == 0)
			{
				return;
			}

			// The player's hit count picks the detector sound, and the opponent's transform is
			// passed as the victim; OnOpponentHit mirrors this.
			StartCoroutine(PlayHitSound(_player.Hits, _opponent.transform));
		}

		private void OnOpponentHit()
		{
			if (_opponent.Hits == 0)
			{
				return;
			}
			StartCoroutine(PlayHitSound(_opponent.Hits, _player.transform));
		}

		private IEnumerator PlayHitSound(int hits, Transform victim)
		{
			// Plays the hit once immediately, then queues a second replayable hit that is skipped
			// if a head impact has set _onHelmDamaged.
			MasterAudio.PlaySound3DAtVector3("CharHit", victim.position);

			_replayableEventsQueue.ProcessEvent(() =>
			{
				if (!_onHelmDamaged)
				{
					MasterAudio.PlaySound3DAtVector3("CharHit", victim.position);
				}
			}, () => { },
				() => { }, null);

			// Chosen before the wait. With MaxHits 3, hits 1 or 2 pick HitDetectorShort and hits 3
			// picks HitDetector; MaxHits 0 always picks the short sound.
			var hitDetector = (hits < _gameMediator.RoundLogic.MaxHits || _gameMediator.RoundLogic.MaxHits == 0) ? "HitDetectorShort" : "HitDetector";

			yield return new WaitForSeconds(0.15f);

			_replayableEventsQueue.ProcessEvent(() =>
			{
				// The hit-sound toggle is read inside the lambda, when the queued event runs.
				if (_volumeControl.HitSound)
					MasterAudio.PlaySound(hitDetector, 1f);
			}, () => { },
				() => { }, null);

			// Cleared here so that the flag from one head impact does not carry into later hits.
			_onHelmDamaged = false;
		}

		private void OnPlayerPointsChanged(int oldVal, int newVal)
		{
			// Only a score increase plays a cue; IsMaxPoints then separates a match-deciding point
			// from an ordinary one.
			if (newVal > oldVal)
			{
				if (_gameMediator.IsMaxPoints)
				{
					// The win cue goes through the replayable events queue, unlike the made-hit
					// cue below. An empty name plays nothing.
					_replayableEventsQueue.ProcessEvent(() =>
					{
						if (!string.IsNullOrEmpty(_customWin))
						{
							MasterAudio.PlaySound(_customWin);
						}
					}, () => { },
						() => { }, null);
				}
				else if (!string.IsNullOrEmpty(_customMadeHit))
				{
					MasterAudio.PlaySound(_customMadeHit);
				}
			}
		}

		private void OnOpponentPointsChanged(int oldVal, int newVal)
		{
			if (newVal > oldVal)
			{
				// When the opponent scores, the defeat cue plays at max points and the got-hit cue
				// otherwise; empty names play nothing.
				if (_gameMediator.IsMaxPoints)
				{
					if (!string.IsNullOrEmpty(_customDefeat))
					{
						MasterAudio.PlaySound(_customDefeat);
					}
				}
				else if (!string.IsNullOrEmpty(_customGotHit))
				{
					MasterAudio.PlaySound(_customGotHit);
				}
			}
		}

		private void OnBattleEnd()
		{
			MuteGameplay();
		}

		private void OnPrepareToCleanUpBattle()
		{
			MuteGameplay();
		}

		private void MuteGameplay()
		{
			// Skips when no MasterAudio instance exists, since the bus calls below need one.
			if (MasterAudio.Instance == null)
			{
				return;
			}

			// Crowd and environment are stopped, but characters are only muted, so OnIntroStart
			// brings them back by unmuting.
			MasterAudio.StopBus("Crowd");
			MasterAudio.MuteBus("Character");
			MasterAudio.StopBus("Environment");
		}

		private void OnGamePauseToggle(bool isOn)
		{
			if (isOn)
			{
				MasterAudio.PlaySound("OnPause");

				MasterAudio.PauseBus("Crowd");
				MasterAudio.PauseBus("Character");
				MasterAudio.PauseBus("Environment");
			}
			else
			{
				MasterAudio.PlaySound("OnUnpause");

				MasterAudio.UnpauseBus("Crowd");
				MasterAudio.UnpauseBus("Character");
				MasterAudio.UnpauseBus("Environment");

				// Restarts the bout crowd sound after unpausing, if one is configured.
				if (!string.IsNullOrEmpty(_crowdSoundBout))
				{
					MasterAudio.PlaySound(_crowdSoundBout);
				}
			}
		}

		private void OnPlayerDealDamage(BattleAction action, Collider hitBox)
		{
			PlayWeaponImpactSound(_opponent.BodyConstructor, hitBox);
		}

		private void OnOpponentDealDamage(BattleAction action, Collider hitBox)
		{
			PlayWeaponImpactSound(_player.BodyConstructor, hitBox);
		}

		private void PlayWeaponImpactSound(SportsmanConstructor constructor, Collider hitBox)
		{
			// Only a strike on the victim's head hitbox plays the metal sound and sets
			// _onHelmDamaged; other hitboxes play nothing here.
			if (hitBox == constructor.HeadHitBox)
			{
				_onHelmDamaged = true;
				MasterAudio.PlaySound("HeadMetalHit", 1f);
			}
		}

		private void ReplayManagerOnOnReplayEnd()
		{
			// Fades crowd and environment over 0.75 seconds to the user's setting capped at 0.2,
			// so 0.8 gives 0.2 and 0.1 stays 0.1.
			MasterAudio.FadeBusToVolume("Crowd", Mathf.Min(_volumeControl.Sound, 0.2f), 0.75f);
			MasterAudio.FadeBusToVolume("Environment", Mathf.Min(_volumeControl.Sound, 0.2f), 0.75f);
			MasterAudio.PlaySound("PostMatchLoop", 1f);
		}
	}

	public static class MasterAudioExtensions
	{
		/// <summary>
		/// Fades the from group out while the to group starts at zero and rises to targetSound,
		/// both over the same time.
		/// </summary>
		public static void CrossfadeGroups(string from, string to, float targetSound, float time)
		{
			MasterAudio.FadeSoundGroupToVolume(from, 0f, time);
			MasterAudio.SetGroupVolume(to, 0f);
			MasterAudio.PlaySound(to);
			MasterAudio.FadeSoundGroupToVolume(to, targetSound, time);
		}
	}
}
