/*
 * Queue task that issues the state-version command through the command processor, passing null as
 * its second argument. It calls OnComplete right after that call returns.
 */
using PestelLib.TaskQueueLib;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using UnityDI;

namespace Fencing
{
    public class TaskProcessStateVersion : Task
    {
        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private PestelLib.SharedLogicClient.CommandProcessor _commandProcessor;

        public override void Run()
        {
            ContainerHolder.Container.BuildUp(this);

            this._commandProcessor.ExecuteCommand(new S.CommandProcessStateVersion(), null);

            this.OnComplete(this);
        }
    }
}
