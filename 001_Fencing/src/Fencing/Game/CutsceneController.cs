using System.Collections;
using PestelLib.UI;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The cutscene an arena plays after a won fight (found by its tag). When its animation is
    /// over, the fight's reward screen comes up, as it does at once in arenas without a cutscene.
    /// </summary>
    public class CutsceneController : MonoBehaviour
    {
        public void Play()
        {
            StartCoroutine(PlayCutscene());
        }

        private IEnumerator PlayCutscene()
        {
            var animation = GetComponent<Animation>();
            if (animation != null && animation.clip != null)
            {
                animation.Play();
                yield return new WaitForSeconds(animation.clip.length);
            }
            var gui = ContainerHolder.Container.Resolve<Gui>();
            var mediator = ContainerHolder.Container.Resolve<GameBBMediator>();
            if (mediator.CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionPVP)
            {
                gui.Show<RewardPVPScreen>(GuiScreenType.Battle).Init();
            }
            else
            {
                gui.Show<RewardPVEScreen>(GuiScreenType.Battle).Init();
            }
        }
    }
}
