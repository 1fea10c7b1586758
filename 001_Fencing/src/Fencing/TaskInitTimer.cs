/*
 * Resolves the SharedTime singleton from the container and discards the result, then completes.
 */
using PestelLib.ClientConfig;
using PestelLib.ServerClientUtils;
using PestelLib.TaskQueueLib;
using UnityDI;

namespace Fencing
{
    public class TaskInitTimer : Task
    {
        public override void Run()
        {
            ContainerHolder.Container.Resolve<SharedTime>();
            OnComplete(this);
        }
    }
}
