using System.Collections;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using S;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The first look at the city map: the intro animation of this object plays over the current
    /// city, then the intro is marked as shown so that it never plays again.
    /// </summary>
    public class IntroCityController : MonoBehaviour
    {
        private SharedLogicCore _sharedLogicCore;
        private CommandProcessor _commandProcessor;

        public void Init(CityGrid cityGrid, SharedLogicCore sharedLogicCore, CommandProcessor commandProcessor)
        {
            _sharedLogicCore = sharedLogicCore;
            _commandProcessor = commandProcessor;
        }

        public void InitSequence(CityView city)
        {
            StartCoroutine(PlaySequence());
        }

        private IEnumerator PlaySequence()
        {
            var animation = GetComponent<Animation>();
            if (animation != null && animation.clip != null)
            {
                animation.Play();
                yield return new WaitForSeconds(animation.clip.length);
            }
            if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.IntroSequenceShow))
            {
                _commandProcessor.ExecuteCommand(new CommandTutorInfoPassed { Flag = TutorialFlags.IntroSequenceShow });
            }
        }
    }
}
