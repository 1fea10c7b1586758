/*
 * Pop-up message box: static Show helpers open a prefab through the Gui, and Setup fills in its
 * localized caption, description and button labels and stores the callbacks. Button presses, a tap
 * anywhere or Escape hide the box when auto-hide is on and then run the callback. A tap or Escape
 * first finishes any running text animation instead of acting. Auto-hide can be turned off,
 * blocked by animation events while the box's animation plays, or flipped after a delay. OnHide is
 * raised whenever the box is disabled.
 */
namespace Fencing
{
	using System;
	using System.Collections;

	using DarkTonic.MasterAudio;

	using PestelLib.Localization;
	using PestelLib.SharedLogic.Defs;
	using PestelLib.UI;

	using UiData;

	using UnityDI;

	using UnityEngine;
	using UnityEngine.EventSystems;

	public class MessageBoxScreen : MonoBehaviour, IPointerDownHandler
	{
		[Dependency]
		protected Gui Gui;

		[Dependency]
		protected LocalizationData Localization;

		[SerializeField]
		private string _enableSound;

		public bool DisableHighlighting;

		[SerializeField]
		private UITextBinding _animatedText;

		[SerializeField]
		private UITextBinding _animatedCaptionText;

		/// <summary>
		/// Created by CreateContext in Awake. Subclasses override CreateContext to supply a derived
		/// context.
		/// </summary>
		protected MessageBoxContext _context;

		private Animation _animation;

		private bool _isAutoHide;

		private bool _isHideBlockedByAnim;

		/// <summary>
		/// The callbacks start as no-op lambdas, but Setup can set them to null. The null checks
		/// before invoking cover that.
		/// </summary>
		private Action _onPressA = () => { };

		private Action _onPressB = () => { };

		protected Action _onTapAnywhere = () => { };

		public event Action<MessageBoxScreen> OnHide = t => { };

		/// <summary>
		/// True only while auto-hide is set and not blocked by the animation. For example, with
		/// auto-hide on and the block flag set during playback it reads false, and it turns true
		/// again once the animation stops playing.
		/// </summary>
		public bool IsAutoHide
		{
			get
			{
				return this._isAutoHide && !this.IsHIdeBlockedByAnim;
			}

			set
			{
				this._isAutoHide = value;
			}
		}

		/// <summary>
		/// The block counts only while the Animation component is playing, so a block flag left set
		/// has no effect once playback ends.
		/// </summary>
		public bool IsHIdeBlockedByAnim
		{
			get
			{
				bool animIsPlaying = this._animation != null && this._animation.isPlaying;
				return animIsPlaying && this._isHideBlockedByAnim;
			}
		}

		protected virtual void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// A null tap action makes Escape fall back to Close. Otherwise it behaves like a
				// tap anywhere: skip text first, hide if allowed, then run the action.
				if (this._onTapAnywhere != null)
				{
					if (this.TrySkipTextAnimation())
					{
						return;
					}

					if (this.IsAutoHide)
					{
						this.Gui.Hide(this.gameObject);
					}

					this._onTapAnywhere.Invoke();
				}
				else
				{
					this.Close();
				}
			}
		}

		protected virtual void Awake()
		{
			this.IsAutoHide = true;
			this.CreateContext();
			this.GetComponent<UIRootContext>().SetContext(this._context);
			this._animation = this.GetComponent<Animation>();

			// For an auto-playing clip that contains the block event, the block is applied here at
			// once, so an early tap cannot hide the box before that event fires.
			if (this._animation != null && this._animation.playAutomatically)
			{
				AnimationClip currentClip = this._animation.clip;
				foreach (AnimationEvent animEvent in currentClip.events)
				{
					if (animEvent.functionName == "OnAnimEventBlockAutoHide")
					{
						this.OnAnimEventBlockAutoHide();
					}
				}
			}
		}

		protected virtual void OnEnable()
		{
			// Started by name on every enable, so the sound plays each time the box reappears.
			this.StartCoroutine("PlaySound");
		}

		IEnumerator PlaySound()
		{
			// Waits to the end of the frame and plays only if the object is still active, so a box
			// disabled in the same frame stays silent.
			yield return new WaitForEndOfFrame();
			if (!String.IsNullOrEmpty(this._enableSound) && this.gameObject.activeSelf)
			{
				MasterAudio.PlaySound(this._enableSound);
			}
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected void OnDisable()
		{
			// Raises OnHide on every disable, whether the box was hidden or closed.
			this.OnHide.Invoke(this);
		}

		protected virtual void CreateContext()
		{
			this._context = new MessageBoxContext(this);
		}

		public void Setup(string caption, string description, string buttonALabel, string buttonBLabel, Action buttonAAction, Action buttonBAction, Action tapAnywhereAction)
		{
			// Injects Gui and Localization here, since Setup is what the static helpers call on a
			// freshly shown instance.
			ContainerHolder.Container.BuildUp<MessageBoxScreen>(this);

			// Each argument is a localization key, looked up before it is stored in the context.
			this._context.Caption = this.Localization.Get(caption);
			this._context.Description = this.Localization.Get(description);
			this._context.ButtonA = this.Localization.Get(buttonALabel);
			this._context.ButtonB = this.Localization.Get(buttonBLabel);

			this._onPressA = buttonAAction;
			this._onPressB = buttonBAction;
			this._onTapAnywhere = tapAnywhereAction;
		}

		public void SetComplexCaption(string caption, params object[] parameters)
		{
			// Localizes the key first and then fills its placeholders, for example a text "Win
			// {0}" with parameter 5 gives "Win 5".
			this._context.Caption = string.Format(this.Localization.Get(caption), parameters);
		}

		public void SetComplexDescription(string description, params object[] parameters)
		{
			this._context.Description = string.Format(this.Localization.Get(description), parameters);
		}

		#region Animation Events

		public void OnAnimEventBlockAutoHide()
		{
			this._isHideBlockedByAnim = true;
		}

		public void OnAnimEventUnblockAutoHide()
		{
			this._isHideBlockedByAnim = false;
		}

		#endregion Animation Events

		/// <summary>
		/// With a positive delay, auto-hide is flipped once that time has passed. For example,
		/// SetAutoHide(false, 2) keeps the box up for about 2 seconds and then lets taps hide it.
		/// </summary>
		public void SetAutoHide(bool isAutoHide, float delayToInvert = 0f)
		{
			this.IsAutoHide = isAutoHide;

			if (delayToInvert > 0f)
			{
				this.StartCoroutine(this.InvertAutoHideDelay(delayToInvert));
			}
		}

		private IEnumerator InvertAutoHideDelay(float delay)
		{
			var timer = delay;
			while (timer > 0f)
			{
				// Counts down in unscaled time, so the delay still runs out when the time scale is
				// zero.
				timer -= Time.unscaledDeltaTime;
				yield return null;
			}

			this.IsAutoHide = !this.IsAutoHide;
		}

		public static MessageBoxScreen Show(string prefab = "MessageBoxScreen")
		{
			MessageBoxScreen messageBoxScreen = ContainerHolder.Container.Resolve<Gui>().Show<MessageBoxScreen>(prefab, GuiScreenType.ANIMATED_POP);
			return messageBoxScreen;
		}

		public static MessageBoxScreen ShowExit(string prefab = "ExitGameScreen")
		{
			MessageBoxScreen messageBoxScreen = ContainerHolder.Container.Resolve<Gui>().Show<MessageBoxScreen>(prefab, GuiScreenType.ANIMATED_POP);
			return messageBoxScreen;
		}

		public static void ShowMessageEvent(MessageEventDef messageEventDef, Action tapAction, float forceDalay = 0f)
		{
			// A positive delay turns auto-hide off and back on after that time, before the event
			// content and tap action are applied.
			var eventMessage = ContainerHolder.Container.Resolve<Gui>().Show<MessageBoxEventScreen>("MessageBoxEventScreen", GuiScreenType.ANIMATED_POP);
			if (forceDalay > 0f)
			{
				eventMessage.SetAutoHide(false, forceDalay);
			}

			eventMessage.SetMessageEvent(messageEventDef, tapAction);
		}

		public static MessageBoxEventScreen ShowMessageEventNotification(MessageEventDef messageEventDef)
		{
			var eventMessage = ContainerHolder.Container.Resolve<Gui>().Show<MessageBoxEventScreen>("MessageBoxEventScreen", GuiScreenType.ANIMATED_POP);
			return eventMessage;
		}

		public static MessageBoxScreen ShowError(string prefab = "MessageBoxScreen")
		{
			MessageBoxScreen messageBoxScreen = Show(prefab);
			// Error variants differ from Show only in turning auto-hide off, so the box stays
			// until its callbacks close it.
			messageBoxScreen.IsAutoHide = false;
			return messageBoxScreen;
		}

		public static MessageBoxScreen Show(string caption, string description, string buttonALabel = null, string buttonBLabel = null, Action buttonAAction = null, Action buttonBAction = null, Action tapAnywhereAction = null, string prefab = "MessageBoxScreen")
		{
			MessageBoxScreen messageBoxScreen = ContainerHolder.Container.Resolve<Gui>().Show<MessageBoxScreen>(prefab, GuiScreenType.ANIMATED_POP);
			messageBoxScreen.Setup(caption, description, buttonALabel, buttonBLabel, buttonAAction, buttonBAction, tapAnywhereAction);
			return messageBoxScreen;
		}

		public static MessageBoxScreen ShowError(string caption, string description, string buttonALabel = null, string buttonBLabel = null, Action buttonAAction = null, Action buttonBAction = null, Action tapAnywhereAction = null, string prefab = "MessageBoxScreen")
		{
			MessageBoxScreen messageBoxScreen = Show(caption, description, buttonALabel, buttonBLabel, buttonAAction, buttonBAction, tapAnywhereAction, prefab);
			messageBoxScreen.IsAutoHide = false;
			return messageBoxScreen;
		}

		[BindableMethod]
		public void OnPressA()
		{
			// Hides before invoking, so a callback that opens another screen runs after this box
			// is already hidden.
			if (this.IsAutoHide)
			{
				this.Gui.Hide(this.gameObject);
			}

			if (this._onPressA != null)
			{
				this._onPressA.Invoke();
			}
		}

		[BindableMethod]
		public void OnPressB()
		{
			if (this.IsAutoHide)
			{
				this.Gui.Hide(this.gameObject);
			}

			if (this._onPressB != null)
			{
				this._onPressB.Invoke();
			}
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			// With no tap action, taps are ignored. The first tap during a text animation only
			// finishes the text.
			if (this._onTapAnywhere != null)
			{
				if (this.TrySkipTextAnimation())
				{
					return;
				}

				if (this.IsAutoHide)
				{
					this.Gui.Hide(this.gameObject);
				}

				this._onTapAnywhere.Invoke();
			}
		}

		[BindableMethod]
		public void Close()
		{
			// Closes only while auto-hide is allowed, so boxes with auto-hide off or blocked
			// ignore Close.
			if (this.IsAutoHide)
			{
				this.Gui.Close(this.gameObject);
			}
		}

		/// <summary>
		/// Finishes any running caption and description animations and returns true if at least one
		/// was running, so the caller uses up the input on that.
		/// </summary>
		protected bool TrySkipTextAnimation()
		{
			bool captionAnimation = this._animatedCaptionText != null && this._animatedCaptionText.IsAnimated;
			bool descriptionAnimation = this._animatedText != null && this._animatedText.IsAnimated;

			if (captionAnimation)
			{
				this._animatedCaptionText.Skip();
			}

			if (descriptionAnimation)
			{
				this._animatedText.Skip();
			}

			bool skipped = captionAnimation || descriptionAnimation;
			return skipped;
		}
	}
}
