/*
 * Queue task that does nothing and completes as soon as it runs.
 */
using PestelLib.TaskQueueLib;
using UnityEngine;

namespace Fencing
{
    public class TaskTest : Task
    {
        public override void Run()
        {
            this.OnComplete(this);
        }
    }
}
