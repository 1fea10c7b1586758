/*
 * On enable, copies the leaderboard screen's TowerElevatorParam into this object's Animator
 * integer "TowerState", so the tower animation matches the leaderboard each time it appears.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Fencing
{
    public class ElevatorController : MonoBehaviour
    {
        private const string TowerStateAnimation = "TowerState";

        [UsedImplicitly]
        [SerializeField]
        private LeaderboardScreen _leaderboardScreen;

        public void OnEnable()
        {
            Animator animator = GetComponent<Animator>();
            animator.SetInteger(TowerStateAnimation, _leaderboardScreen.TowerElevatorParam);
        }
    }
}
