/*
 * Auto-starting variant of RepertuarScreen. On enable it notifies the mediator that the loading
 * screen is open, hides the stats screen, plays a sound and disables the city camera. It then
 * counts down to StartBattle without playing the room animation.
 */
using DarkTonic.MasterAudio;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fencing
{
	public class RepertuarScreenTemp : RepertuarScreen, IPointerDownHandler
	{
		[Dependency] private readonly CityGrid _cityGrid = null;

		public const float DELAY_BEFORE_START = 3.5f;
		private float _timerToStart;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
            _gameBbMediator.OnLoadingScreenOpen();
			_Gui.Hide<PlayerStatsScreen>(false);

			// Start battle sound.
			MasterAudio.PlaySound("FightButton_VS");

			// Camera FIX
			_cityGrid.SetCameraEnabled(false);
			_timerToStart = 0;
			UpdateView();
		}

		private void Update()
		{
			if (ViewModel.Loading)
			{
                return;
			}

			_timerToStart += Time.deltaTime;

			if (_timerToStart >= DELAY_BEFORE_START)
			{
				// The clamp makes UpdateView show 0 seconds and a ratio of 1. StartBattle sets
				// Loading, so later frames return early. Example: at 1.2 s the label shows
				// CeilToInt(2.3) = 3 and the ratio is about 0.34.
				_timerToStart = DELAY_BEFORE_START;
				StartBattle();
			}

			UpdateView();
		}

		private void UpdateView()
		{
			ViewModel.SecondsRemaining = Mathf.CeilToInt(DELAY_BEFORE_START - _timerToStart);
			ViewModel.SecondsRemainingRelative = (_timerToStart / DELAY_BEFORE_START);
		}

        protected override void PlayRoomAnim()
        {
            // do not play room animation
        }

		public void OnPointerDown(PointerEventData eventData)
		{
		}
	}
}
