using System;
using PestelLib.Utils;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// The bout clock: counts game time down while running and says once when it has run out.
    /// </summary>
    public class RoundTimer : Timer
    {
        public event Action OnTimerRunnedOut = () => { };

        public RoundTimer(float time)
            : base(ContainerHolder.Container.Resolve<UpdateProvider>(), time, null)
        {
        }

        public float RemainTime
        {
            get { return TimeLeft; }
        }

        public void RunTimer()
        {
            if (RemainTime > 0f)
            {
                Run();
            }
        }

        public void StopTimer()
        {
            Stop();
        }

        protected override void Elapsed()
        {
            OnTimerRunnedOut();
        }
    }
}
