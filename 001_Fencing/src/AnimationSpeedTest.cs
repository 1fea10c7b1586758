/*
 * Each frame, sets the animator's AttackSpeedMultiplier parameter to its TimeScale parameter times
 * this component's multiplier. The animator comes from the SportsmanConstructor on the same object
 * and is fetched again each time its model changes, so nothing is written until the first change.
 */
using Fencing;
using UnityEngine;
using UnityDI;

public class AnimationSpeedTest : InitableMonoBehaviour
{
    public float AttackSpeedMultiplier { get; set; }

    private Animator _animator;

    private SportsmanConstructor _sportsmanContructor;

    private void Awake()
    {
        AttackSpeedMultiplier = 1.0f;
    }

    protected override void SafeStart()
    {
        base.SafeStart();
        _sportsmanContructor = GetComponent<SportsmanConstructor>();
        _sportsmanContructor.SubscribeOnModelChanged(OnModelChanged);
    }

    private void OnDestroy()
    {
        _sportsmanContructor.UnsubscribeOnModelChanged(OnModelChanged);
    }

    private void OnModelChanged()
    {
        _animator = _sportsmanContructor.Animator;
    }

    private void Update()
    {
        if (_animator == null)
        {
            return;
        }
        var timeScale = _animator.GetFloat("TimeScale");
        // With TimeScale 0.5 and a multiplier of 2 the parameter becomes 1. The default multiplier
        // of 1 just copies TimeScale.
        _animator.SetFloat("AttackSpeedMultiplier", timeScale * AttackSpeedMultiplier);
    }
}
