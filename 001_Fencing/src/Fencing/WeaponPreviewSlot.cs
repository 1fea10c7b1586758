/*
 * Exposes two inspector-set references, a slot transform and an object preview, through read-only
 * properties, so other scripts can read them but not reassign them.
 */
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using PestelLib.Utils;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    public class WeaponPreviewSlot : MonoBehaviour
    {
        [SerializeField]
        private Transform _slot;

        [SerializeField]
        private ObjectPreview _objectPreview;

        public Transform Slot
        {
            get { return _slot; }
        }

        public ObjectPreview ObjectPreview
        {
            get { return _objectPreview; }
        }
    }
}
