/*
 * Queue task that writes its constructor's state string into the view model of the
 * AppLoadingScreen returned by Gui.Get, then completes. It shows no screen itself;
 * TaskShowLoadingScreen shows that screen.
 */
using PestelLib.TaskQueueLib;
using PestelLib.UI;
using UnityDI;

namespace Fencing
{
    public class TaskShowStateLabel : Task
    {
        private string _state;

        public TaskShowStateLabel(string state)
        {
            this._state = state;
        }

        public override void Run()
        {
            var screen = ContainerHolder.Container.Resolve<PestelLib.UI.Gui>().Get<AppLoadingScreen>();

            screen.ViewModel.State = this._state;

            this.OnComplete(this);
        }
    }
}
