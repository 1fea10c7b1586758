using System;
using Assets.Scripts.Fencing.Initialization;
using PestelLib.TaskQueueLib;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The scene's entry point: runs the start-up tasks one after another, then marks the start as
    /// complete and hands over to GameBBMediator's flow, which shows the first screen.
    /// </summary>
    public class Initializer : MonoBehaviour
    {
        public bool InitCompleted { get; private set; }

        /// <summary>
        /// Called once, after the last start-up task; GameBBMediator sets it in its SafeStart.
        /// </summary>
        public Action OnInitComplete = () => { };

        private void Start()
        {
            var queue = new TaskQueue();
            // The container comes first: every later task builds itself up from it.
            queue.AddTask(new TaskInitDependencyInjection());
            // The loading screen has to exist before a state label is put on it.
            queue.AddTask(new TaskShowLoadingScreen());
            queue.AddTask(new TaskShowStateLabel("Authorization..."));
            // The handler for failed requests is in place before the first request is sent.
            queue.AddTask(new TaskInitRequestQueue());
            queue.AddTask(new TaskInitTimer());
            // Registers SharedLogicCore, which every task below and the players resolve.
            queue.AddTask(new TaskInitPlayerState());
            // The players are tagged before the scene's services that find them by tag are made.
            queue.AddTask(new TaskMakePlayers());
            queue.AddTask(new TaskShowStateLabel("Loading..."));
            // Makes the services, among them the handler that saves the state after each command.
            queue.AddTask(new TaskInitScene());
            queue.AddTask(new TaskProcessStateVersion());
            // Waits until the player has accepted the privacy policy.
            queue.AddTask(new TaskPrivatePolicyDialog());
            queue.AddTask(new TaskMakeSportsmenRoom());
            queue.AddTask(new TaskUIPreload());
            queue.OnComplete += OnTasksComplete;
            queue.Run();
        }

        private void OnTasksComplete()
        {
            InitCompleted = true;
            OnInitComplete();
        }
    }
}
