/*
 * Shows the HUD flag texture for its configured side in a RawImage, read once from
 * CustomizationDataStorage at Start after dependency injection.
 */
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    [RequireComponent(typeof(RawImage))]
    public class CustomizationFlagView : MonoBehaviour
    {
        [SerializeField] private CustomizationFlagType _flag;
    
        [Dependency] private RawImage _rawImage;
        [Dependency] private CustomizationDataStorage _customizationDataStorage;

        private void Start()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            ChangeFlagForHud(_flag);
            
        }

        private void ChangeFlagForHud(CustomizationFlagType customizationFlagType)
        {
            // Only a side equal to the configured _flag updates the image.
            if (customizationFlagType == _flag)
                _rawImage.texture = _customizationDataStorage.GetFlagForHud(_flag);
        }
    }
}
