using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The arena's effects of the fight (found by its tag). ShowLandmark puts a landmark (the
    /// "Landmark" prefab) at the given distance along the fighter's forward direction, measured
    /// from the origin when one is given, else from the fighter.
    /// </summary>
    public class BattleEffectsController : MonoBehaviour
    {
        public Landmark ShowLandmark(Transform fighter, float distance, Transform origin)
        {
            var from = origin != null ? origin : fighter;
            var landmark = Instantiate(Resources.Load<Landmark>("Landmark"), from.position + fighter.forward * distance, Quaternion.identity);
            landmark.Init(fighter);
            return landmark;
        }
    }
}
