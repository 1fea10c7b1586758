/*
 * Base for queued steps: each subclass does its work in Process, then hands control back to the
 * queue service.
 */
using UnityDI;

namespace Fencing
{
    public abstract class ActionBase
    {
        [Dependency]
        protected ActionQueueService ActionQueueService;

        public abstract void Process();

        public abstract void Dispose();

        protected ActionBase()
        {
            ContainerHolder.Container.BuildUp(this);
        }
    }
}
