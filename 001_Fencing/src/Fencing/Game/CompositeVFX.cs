using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// An effect made of several particle systems (this object's and its children's) played
    /// together.
    /// </summary>
    public class CompositeVFX : MonoBehaviour
    {
        public void Play()
        {
            foreach (var particles in GetComponentsInChildren<ParticleSystem>())
            {
                particles.Play();
            }
        }
    }
}
