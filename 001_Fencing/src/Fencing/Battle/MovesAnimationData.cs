using S;
using UnityEngine;

namespace Fencing.AttackMovesData
{
    /// <summary>
    /// Holds the recorded frames of the attack moves (weapon and hit box positions per frame) for
    /// the game to look up.
    /// </summary>
    public class MovesAnimationDataContainer : MonoBehaviour
    {
    }

    /// <summary>
    /// Turns positions recorded in a fencer's local space into world space.
    /// </summary>
    public static class VectorUtils
    {
        public static Vector3 TransformPoint(Vector3 position, Quaternion rotation, Vector3 scale, Vector3 point)
        {
            return position + rotation * Vector3.Scale(scale, point);
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// A fencer's part that follows its attack moves against the recorded frames.
    /// </summary>
    public class MovesAnimationDataDispatcher : MonoBehaviour
    {
    }
}

namespace Utils
{
    /// <summary>
    /// The protocol's vectors as the engine's.
    /// </summary>
    public static class Vect3Extensions
    {
        public static Vector3 ToUnityV3(this Vect3 vector)
        {
            return new Vector3(vector.X, vector.Y, vector.Z);
        }
    }
}
