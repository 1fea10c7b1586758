// Replacement of the maker's framework (PestelLib.QualitySwitcher): the graphics quality level the player picks.
using UnityEngine;

namespace PestelLib.QualitySwitcher
{
    public class QualitySettingsManager : MonoBehaviour
    {
        private int? _quality;

        public int CurrentQuality => _quality ?? QualitySettings.GetQualityLevel();

        public void SetQualityByUserChoice(int quality)
        {
            _quality = quality;
            QualitySettings.SetQualityLevel(quality);
        }
    }
}
