/*
 * Runs queued actions one at a time. When an action finishes, it calls ProcessNextAction to start
 * the next one, so the queue only moves on when an action reports completion.
 */
using System.Collections.Generic;

namespace Fencing
{
    public class ActionQueueService
    {
        private readonly Queue<ActionBase> _actionQueue = new Queue<ActionBase>();

        public void AddAction(ActionBase actionBase)
        {
            _actionQueue.Enqueue(actionBase);
        }

        public void StartActions()
        {
            ProcessNextAction();
        }

        public void ProcessNextAction()
        {
            if (_actionQueue.Count > 0)
            {
                var actionBase = _actionQueue.Dequeue();
                actionBase.Process();
            }
        }

        /// <summary>
        /// Only actions still waiting are disposed; an action already dequeued and running is not
        /// reached here.
        /// </summary>
        public void ClearActions()
        {
            foreach (var actionBase in _actionQueue)
            {
                actionBase.Dispose();
            }
            
            _actionQueue.Clear();
        }
    }
}
