using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Base of the battle overlays: InitParent gives the screen its dependencies (the Gui among
    /// them) when it is set up for a round, and Hide takes it off the Gui.
    /// </summary>
    public class BaseScreenModel : MonoBehaviour
    {
        [Dependency]
        protected Gui Gui { get; set; }

        protected void InitParent()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void Hide()
        {
            Gui.Hide(gameObject);
        }
    }
}
