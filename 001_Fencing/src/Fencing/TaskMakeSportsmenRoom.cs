/*
 * Queue task that injects its dependencies, plays the loading sound through MasterAudio and
 * completes right away without waiting for the sound.
 */
using UnityEngine;
using PestelLib.TaskQueueLib;
using DarkTonic.MasterAudio;
using UnityDI;
using PestelLib.UI;

namespace Fencing {
    public class TaskMakeSportsmenRoom : Task {
        [Dependency]
        private SportsmenRoom _sportsmenRoom;

        [Dependency]
        private Gui _gui;

        public override void Run() {
            ContainerHolder.Container.BuildUp(this);

            MasterAudio.PlaySound("loading");
            
            OnComplete(this);
        }
    }
}
