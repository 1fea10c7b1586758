/*
 * Fades the alpha of this object's Image in and out. The static Fade shows the component through
 * Gui as a non-UI screen. FadeInOut then raises alpha over inTime, runs the caller's action,
 * lowers alpha over outTime, hides the screen and calls onComplete. _fadeRoutine holds the running
 * alpha coroutine, and FadeIn, FadeOut and FadeInOut stop it before starting another. The Gui used
 * for hiding is injected in Start.
 */
using PestelLib.UI;
using System;
using System.Collections;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
	[RequireComponent(typeof(Image))]
	public class FadeNonUIScreen : MonoBehaviour
	{
		private void Awake()
		{
			this._image = base.GetComponent<Image>();
		}

		private void OnEnable()
		{
			// Resets alpha to 0 on every enable, so each showing starts transparent whatever a
			// previous fade left behind.
			Color color = this._image.color;
			color.a = 0f;
			this._image.color = color;
		}

		private void Start()
		{
			ContainerHolder.Container.BuildUp<FadeNonUIScreen>(this);
		}

		public void FadeIn(float time = 0.35f)
		{
			if (this._fadeRoutine != null)
			{
				base.StopCoroutine(this._fadeRoutine);
			}
			this._fadeRoutine = base.StartCoroutine(this.Fade(1f, time, null));
		}

		public void FadeOut(float time = 0.35f)
		{
			if (this._fadeRoutine != null)
			{
				base.StopCoroutine(this._fadeRoutine);
			}
			this._fadeRoutine = base.StartCoroutine(this.Fade(0f, time, delegate()
			{
				this._gui.Hide(base.gameObject, false);
			}));
		}

		public static FadeNonUIScreen Fade(float inTime, float outTime, Action somethingToDoInTheDark, Action onComplete)
		{
			Gui gui = ContainerHolder.Container.Resolve<Gui>(null);
			FadeNonUIScreen fadeNonUIScreen = gui.Show<FadeNonUIScreen>(GuiScreenType.NonUiScreen, false);
			fadeNonUIScreen.StartCoroutine(fadeNonUIScreen.FadeInOut(inTime, outTime, somethingToDoInTheDark, onComplete));
			return fadeNonUIScreen;
		}

		private IEnumerator FadeInOut(float inTime, float outTime, Action somethingToDoInTheDark, Action onComplete)
		{
			this.FadeIn(inTime);
			// Waits the same inTime as the fade-in, so the action runs once alpha has come up to
			// about 1.
			yield return new WaitForSeconds(inTime);
			somethingToDoInTheDark();
			// Stops the fade-in if it is still running, so it cannot keep writing alpha while the
			// fade-out lowers it.
			if (this._fadeRoutine != null)
			{
				base.StopCoroutine(this._fadeRoutine);
				this._fadeRoutine = null;
			}
			yield return base.StartCoroutine(this.Fade(0f, outTime, null));
			this._gui.Hide(base.gameObject, false);
			onComplete();
			yield break;
		}

		private IEnumerator Fade(float target, float time, Action onComplete = null)
		{
			float timer = 0f;
			// Lerps from the current alpha, so an interrupted fade continues from where it
			// stopped. For example, going from 0.4 to 0 over 0.35 s, alpha is 0.2 at timer 0.175.
			float initialAlpha = this._image.color.a;
			// With time 0 or less the loop never runs: alpha stays unchanged, and onComplete is
			// still called.
			while (timer < time)
			{
				timer += Time.deltaTime;
				Color color = this._image.color;
				color.a = Mathf.Lerp(initialAlpha, target, timer / time);
				this._image.color = color;
				yield return null;
			}
			this._fadeRoutine = null;
			if (onComplete != null)
			{
				onComplete();
			}
			yield break;
		}

		[DependencyAttribute]
		private Gui _gui;

		private Image _image;

		private Coroutine _fadeRoutine;
	}
}
