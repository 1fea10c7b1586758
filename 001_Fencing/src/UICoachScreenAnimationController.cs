/*
 * Plays a legacy Animation clip on unscaled time, so it still runs while Time.timeScale is 0. A
 * coroutine sets the clip state's time each frame from accumulated Time.unscaledDeltaTime, pins it
 * to the end, and then stops the animation unless looping is enabled.
 */
using System.Collections;
using UnityEngine;

public class UICoachScreenAnimationController : MonoBehaviour {

    [SerializeField]
    private Animation _animation;

    [SerializeField]
    private AnimationClip _clip;

    [SerializeField]
    private bool _loop = false;

    [SerializeField]
    private bool _playOnEnable = true;

    private void OnEnable()
    {
        if (_playOnEnable) {
            Play();
        }
    }

    public void Play(AnimationClip newClip) {
        // Registers the clip under its own name, so the lookup by _clip.name in the coroutine
        // finds it.
        _animation.AddClip(newClip, newClip.name);
        _clip = _animation.clip = newClip;
        Play();
    }

    public void Play() {
        StartCoroutine(PlayAnimIgnoreTime());
    }

    private IEnumerator PlayAnimIgnoreTime() {
        var timer = 0f;
        var clip = _animation[_clip.name];
        _animation.Play();
        // A 1-second clip at 60 fps takes about 60 iterations, each yielding one frame.
        while (timer < clip.length) {
            clip.time = timer;
            timer += Time.unscaledDeltaTime;
            yield return null;
        }
        // Holds the last pose for one more frame before any Stop.
        clip.time = clip.length;
        yield return null;
        if (!_loop){
            _animation.Stop();
        }
    }
}
