/*
 * Gives the sportsman's object one input source at start and registers it with the shared
 * CompositeInput. It adds an AIInput when an AISportsman component reports AI control, and a
 * keyboard PlayerInput otherwise.
 */
using UnityEngine;
using UnityDI;

namespace Fencing
{
    public class PlayerInputInitializer : InitableMonoBehaviour
    {
        [Dependency] private CompositeInput _compositeInput;
        [Dependency] private Sportsman _sportsman;

        private AISportsman _aiSportsman;

        protected override void SafeStart()
        {
            _aiSportsman = GetComponent<AISportsman>();
            if (_aiSportsman != null && _aiSportsman.IsAiDriven)
            {
                var ai = gameObject.AddComponent<AIInput>();
                _compositeInput.AddInput(ai);
            }
            else
            {
                var playerInput = gameObject.AddComponent<PlayerInput>();
                // An object tagged "Player" reads the P1 axes and any other tag reads P2. The
                // prefix is set right after AddComponent, before the new component's Start builds
                // its names.
                playerInput.KeyPrefix = gameObject.tag == "Player" ? "P1" : "P2";
                _compositeInput.AddInput(playerInput);
            }
        }
    }
}
