using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The bank, where money is bought; Show opens it as a pop-up over the current screen.
    /// </summary>
    public class BankScreen : MonoBehaviour
    {
        public static void Show()
        {
            ContainerHolder.Container.Resolve<Gui>().Show<BankScreen>(GuiScreenType.Popup);
        }
    }
}
