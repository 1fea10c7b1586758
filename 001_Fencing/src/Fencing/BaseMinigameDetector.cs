/*
 * Base for battle detectors that attach to a sportsman GameObject and flag when their minigame
 * effect fires. Setting WasTriggered to true plays the start sound each time, and subclasses
 * override Dispose to drop their event subscriptions.
 */
using System;
using UnityEngine;
using DarkTonic.MasterAudio;

namespace Fencing
{
    public abstract class BaseMinigameDetector: IDisposable 
    {
        private bool _wasTriggered;

        protected BaseMinigameDetector(GameObject owner)
        {
            Owner = owner;
        }

        protected GameObject Owner { get; private set; }

        protected bool WasTriggered
        {
            get { return _wasTriggered; }
            set
            {
                _wasTriggered = value;

                if (_wasTriggered)
                {
                   MasterAudio.PlaySound("UI_StartGame");
                }
            }
        }

        public virtual void Dispose()
        {
        }
    }
}
