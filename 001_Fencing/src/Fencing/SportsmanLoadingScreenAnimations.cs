/*
 * At start, injects dependencies and picks the versus-screen animation set by role, then writes
 * the start, idle and end animation names into the character FSM. It fires the loading-screen
 * event, waits 3.2 seconds and fires the end-of-loading event.
 */
using System.Collections;
using UnityEngine;
using UnityDI;
using UnityEngine.Video;
using PestelLib.Utils;

namespace Fencing
{
    public class SportsmanLoadingScreenAnimations : MonoBehaviour
    {
        [Dependency]
        private Sportsman _sportsman;
        private string[] _startAnims = {"vs_screen_start_right_1", "vs_screen_start_both_1"};
        private string[] _idleAnims = {"vs_screen_idle_right_1", "vs_screen_idle_both_1"};
        private string[] _endAnims = {"vs_screen_end_right_1", "vs_screen_end_both_1"};
        
        private IEnumerator Start()
        {
            ContainerHolder.Container.BuildUp(this);
            var playMakerFsm = GetComponent<CharacterFSMHolder>();
            // Index 1 goes to the main player and index 0 to everyone else. The three arrays must
            // stay aligned so each index names a matching start, idle and end animation.
            int randIndex = _sportsman.IsMainPlayer ? 1 : 0;
            playMakerFsm.Fsm.VSStart = _startAnims[randIndex];
            playMakerFsm.Fsm.VSIdle = _idleAnims[randIndex];
            playMakerFsm.Fsm.VSEnd = _endAnims[randIndex];
            playMakerFsm.ProcessEvent(CharacterFSM.FsmEvent.OnLoadingScreen);

            // WaitForSeconds uses scaled time, so the wait stretches if time scale is reduced.
            yield return new WaitForSeconds(3.2f);
            playMakerFsm.ProcessEvent(CharacterFSM.FsmEvent.OnEndLoadingAnim);
            
        }
        
    }
}
