/*
 * Advances the particle system each frame by the real time elapsed since the previous frame,
 * driving it from real time rather than scaled game time.
 */
using UnityEngine;

public class UIParticaleAnimator : MonoBehaviour
{
    private double lastTime;
    private ParticleSystem particle;

    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    private void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        float newTime = Time.realtimeSinceStartup - (float)lastTime;
        // withChildren is true and restart is false, so child systems advance too and the
        // simulation continues from its current state.
        particle.Simulate(newTime, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
