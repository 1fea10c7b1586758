// Replacement of the maker's framework (PestelLib.UI.RateApp): the "rate this app" dialog the main menu shows through
// Gui; the client calls none of its members.
using UnityEngine;

namespace PestelLib.UI.RateApp
{
    public class RatingScreen : MonoBehaviour
    {
    }
}
