/*
 * Gives a button a press pulse with DOTween. On pointer down, an interactable button scales up by
 * 0.2 on x and y and back, and every non-null background fades to half alpha and back. Each is a
 * two-loop yoyo of 0.05-second halves. Completion of the scale pulse calls Revent, which restores
 * the scale read in Awake and sets all backgrounds to full alpha.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButtonAnimation : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private Image[] _backgrounds;
    
    
    /// <summary>
    /// Base for the pulse size, read at the end of the frame after each enable.
    /// </summary>
    private Vector3 _initialScale;
    private Tweener _tweenerScale;
    private Tweener _tweenerAlpha;

    /// <summary>
    /// Scale captured once in Awake and restored by Revent after every pulse.
    /// </summary>
    private Vector3 _initScale;

    private void Awake()
    {
        _initScale = transform.localScale;
    }

    private void OnEnable()
    {
        StartCoroutine(SetInitialSize());
    }

    private IEnumerator SetInitialSize()
    {
        // Reads the scale after the enabling frame has finished rather than during OnEnable
        // itself.
        yield return new WaitForEndOfFrame();
        _initialScale = (transform).transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {  
        // The scale pulse, and so Revent, runs only for an interactable Button; the fade below
        // runs either way.
        if (gameObject.GetComponent<Button>().interactable)
        {
            float x = _initialScale.x + 0.2f;
            float y = _initialScale.y + 0.2f;
            transform.DOScale(new Vector3(x, y, 1f), 0.05f).SetLoops(2, LoopType.Yoyo).SetAutoKill().OnComplete(Revent);
        }
        foreach (var variable in _backgrounds)
        {
            if (variable != null)
            {
                variable.DOFade(0.5f, 0.05f).SetLoops(2, LoopType.Yoyo).SetAutoKill();
            }
        }
    }

    private void Revent()
    {
        // Snaps back to the Awake scale, not to _initialScale, in case the tween left it off by a
        // fraction.
        transform.localScale = _initScale;
        foreach (var variable in _backgrounds)
        {
            variable.DOFade(1f, 0.001f).SetAutoKill();
        }
    }
}
