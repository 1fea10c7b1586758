/*
 * Queue task that shows AppLoadingScreen as a Loading-type screen through the injected Gui and
 * completes at once.
 */
using PestelLib.TaskQueueLib;
using PestelLib.UI;
using UnityDI;

namespace Fencing
{
    public class TaskShowLoadingScreen : Task {

        [Dependency]
        private PestelLib.UI.Gui _gui;

        public override void Run()
        {
            ContainerHolder.Container.BuildUp(this);

            this._gui.Show<AppLoadingScreen>(GuiScreenType.Loading);

            this.OnComplete(this);
        }
    }
}
