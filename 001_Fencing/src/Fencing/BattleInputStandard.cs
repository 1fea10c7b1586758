using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Carries no logic of its own, and both Unity callbacks are empty.
    /// </summary>
    public class BattleInputStandard : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
