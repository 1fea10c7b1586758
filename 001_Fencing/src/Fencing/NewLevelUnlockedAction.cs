/*
 * Queue step that animates the campaign tier view toward a newly unlocked event. While it runs, it
 * blocks input on a canvas group and turns off the GUI canvas raycaster. It then either tweens the
 * tier's horizontal scroll or finishes at once. Finishing restores input, marks and selects the
 * last unlocked event, sends the animation-passed command and advances the queue.
 */
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using S;
using DG.Tweening;

namespace Fencing
{
    public class NewLevelUnlockedAction : ActionBase
    {
        /// <summary>
        /// With both constants, the scroll finishes 1.2 seconds after Process starts.
        /// </summary>
        private const float DelayTime = 0.6f;
        private const float TransitionTime = 0.6f;
        
        [Dependency]
        private PestelLib.UI.Gui _gui;
        [Dependency]
        private PestelLib.SharedLogicClient.CommandProcessor _commandProcessor;
        
        private readonly int _currentIndex;
        private readonly int _lastUnlockIndex;
        private readonly CanvasGroup _canvasGroup;
        /// <summary>
        /// Process sets this, so Dispose restores input only if this action was the one that
        /// blocked it.
        /// </summary>
        private bool _processStarted;
        private GraphicRaycaster _graphicsRaycaster;
        private CampaignMMXTier _campaignMmxTier;
        private float _initialScrollValue;
        private float _targetScrollValue;
        private CampaignMMXScreen _campaignMmxScreen;
        private Collection<CampaignMMXEventContext> _eventContexts;

        public NewLevelUnlockedAction(CampaignMMXScreen campaignMmxScreen, int currentIndex, 
            int lastUnlockIndex, CanvasGroup canvasGroup,
            CampaignMMXTier campaignMmxTier,
            float initialScrollValue, float targetScrollValue,
            Collection<CampaignMMXEventContext> eventContexts)
        {
            _currentIndex = currentIndex;
            _lastUnlockIndex = lastUnlockIndex;
            _canvasGroup = canvasGroup;
            _targetScrollValue = targetScrollValue;
            _initialScrollValue = initialScrollValue;
            _campaignMmxTier = campaignMmxTier;
            _eventContexts = eventContexts;
            _campaignMmxScreen = campaignMmxScreen;
            
            ContainerHolder.Container.BuildUp(this);
            // The raycaster is fetched once here, after injection has supplied _gui.
            _graphicsRaycaster = _gui.Canvas.GetComponent<GraphicRaycaster>();
        }

        public override void Process()
        {
            _processStarted = true;
            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.interactable = false;
            _graphicsRaycaster.enabled = false;
            // The scroll jumps to the start value first, so the tween always runs from it.
            _campaignMmxTier.HorizontalScrollFocus = _initialScrollValue;

            // When the current and last unlocked indices match there is nothing to scroll to, so
            // the step completes synchronously.
            if (_currentIndex != _lastUnlockIndex)
            {
                _eventContexts.GetItem(_currentIndex).JustUnlocked = true;
                DOTween.To(() => _campaignMmxTier.HorizontalScrollFocus, y => _campaignMmxTier.HorizontalScrollFocus = y, _targetScrollValue, TransitionTime)
                    .SetDelay(DelayTime)
                    .SetEase(Ease.Linear)
                    .OnComplete(NewLevelUnlockedCompleted);
            }
            else
            {
                NewLevelUnlockedCompleted();
            }
        }

        private void NewLevelUnlockedCompleted()
        {
            // Input is restored before the selection and the next action, so later steps see an
            // interactive screen.
            Dispose();
            var closedEvent = _eventContexts.GetItem(_lastUnlockIndex);
            closedEvent.JustCompleted = true;
            closedEvent.Selected = true;
            _campaignMmxScreen.SelectEventItem(_lastUnlockIndex, true, true, 0);
            _commandProcessor.ExecuteCommand(new CommandNewLevelAnimationPassed());
            ActionQueueService.ProcessNextAction();
        }

        public override void Dispose()
        {
            // An action cleared before Process has changed nothing, so there is nothing to
            // restore.
            if (!_processStarted) 
                return;
            
            _canvasGroup.blocksRaycasts = true;
            _canvasGroup.interactable = true;
            _graphicsRaycaster.enabled = true;
        }
    }
}
