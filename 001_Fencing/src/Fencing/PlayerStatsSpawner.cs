/*
 * Each time this object is enabled, it shows PlayerStatsScreen through the injected Gui, unless
 * the stats screen or the leaderboard screen is already active. Injection happens in Awake, which
 * Unity runs before the first OnEnable.
 */
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class PlayerStatsSpawner : MonoBehaviour
    {
        [Dependency]
        private Gui _Gui;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        private void OnEnable()
        {
            var playerStatsScreen = _Gui.Get<PlayerStatsScreen>();
            var leaderBoardScreen = _Gui.Get<LeaderboardScreen>();
            if ((playerStatsScreen == null || !playerStatsScreen.gameObject.activeSelf)
                && (leaderBoardScreen == null || !leaderBoardScreen.gameObject.activeSelf))
            {
                _Gui.Show<PlayerStatsScreen>(GuiScreenType.PlayerStats);
            }
        }
    }
}
