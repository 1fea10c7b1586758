/*
 * Queue step that runs an optional callback and moves the queue on straight away, so it completes
 * synchronously.
 */
using System;
using SM.Core;

namespace Fencing
{
    public class CustomAction : ActionBase
    {
        private Action _onComplete;

        public CustomAction(Action onCompleteAction = null)
        {
            _onComplete = onCompleteAction;
        }

        public override void Process()
        {
            _onComplete.SafeInvoke();
            ActionQueueService.ProcessNextAction();
        }

        public override void Dispose()
        {
            // Clearing the callback does not advance the queue.
            _onComplete = null;
        }
    }
}
