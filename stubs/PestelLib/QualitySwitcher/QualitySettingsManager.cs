// Replacement of the maker's framework (PestelLib.QualitySwitcher): the graphics quality level the player picks
// (the highest of QualitySettings.names until then).
using UnityEngine;

namespace PestelLib.QualitySwitcher
{
    public class QualitySettingsManager : MonoBehaviour
    {
        public int CurrentQuality { get; private set; } = QualitySettings.names.Length - 1;

        public void SetQualityByUserChoice(int quality)
        {
            CurrentQuality = quality;
        }
    }
}
