/*
 * Synchronous queue step that selects the screen's last unlocked event item, reports the new-level
 * animation as passed and advances the queue.
 */
using PestelLib.SharedLogicClient;
using S;
using UnityDI;

namespace Fencing
{
    public class SelectNewBubbleAction : ActionBase
    {
        private readonly CampaignMMXScreen _screen;
        [Dependency]
        private CommandProcessor _commandProcessor;
        
        public SelectNewBubbleAction(CampaignMMXScreen screen)
        {
            ContainerHolder.Container.BuildUp(this);
            _screen = screen;
        }

        public override void Process()
        {
            // LastUnlockItemIndex is read when the step is processed, not when it is queued, so it
            // uses the screen's value at that moment.
            _screen.SelectEventItem(_screen.LastUnlockItemIndex, true, true, 0);
            _commandProcessor.ExecuteCommand(new CommandNewLevelAnimationPassed());
            ActionQueueService.ProcessNextAction();
        }

        public override void Dispose()
        {
        }
    }
}
