/*
 * Pop-up that starts loading a level and closes once the game mediator reports that the loading
 * screen is open. Show creates it and stores the level id. LoadLevel sets the IsLoading flag,
 * subscribes to OnLoadingScreenOpen and, one frame later, passes the id to the caller's load
 * function. OnLevelLoaded then unsubscribes, clears the busy flag and closes the screen.
 */
namespace Fencing
{
	using System;
	using System.Collections;

	using PestelLib.UI;

	using UnityDI;

	using UnityEngine;

	public class MessageBoxLoadLevelScreen : MessageBoxScreen
	{
		[Dependency]
		private GameBBMediator _gameMediator;

		private string _levelToLoad;

		private bool _isLoadingNow;

		protected override void Awake()
		{
			base.Awake();

			//event if the message box set it to true
			this.IsAutoHide = false;
		}

		protected override void CreateContext()
		{
			this._context = new MessageBoxLoadLevelContext(this);
			// Injection happens here, so _gameMediator is available before LoadLevel runs.
			ContainerHolder.Container.BuildUp<MessageBoxLoadLevelScreen>(this);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			if (this._gameMediator != null)
			{
				// Unsubscribes if the screen is destroyed before the loading screen opened.
				this._gameMediator.OnLoadingScreenOpen -= this.OnLevelLoaded;
			}
		}

		public static MessageBoxLoadLevelScreen Show(string levelId, string prefab = "CoachLoadLevelScreen")
		{
			MessageBoxLoadLevelScreen messageBoxScreen = ContainerHolder.Container.Resolve<Gui>().Show<MessageBoxLoadLevelScreen>(prefab, GuiScreenType.ANIMATED_POP);
			messageBoxScreen._levelToLoad = levelId;

			return messageBoxScreen;
		}

		public void LoadLevel(Action<string> levelLoadFunc)
		{
			// Repeated calls while a load is pending are ignored, so the handler is subscribed
			// only once.
			if (this._isLoadingNow)
			{
				return;
			}

			this._isLoadingNow = true;

			this._gameMediator.OnLoadingScreenOpen += this.OnLevelLoaded;
			((MessageBoxLoadLevelContext)this._context).IsLoading = true;

			this.StartCoroutine(this.DoLoadLevel(levelLoadFunc));
		}

		private IEnumerator DoLoadLevel(Action<string> levelLoadFunc)
		{
			yield return null;

			levelLoadFunc(this._levelToLoad);
		}

		private void OnLevelLoaded()
		{
			this._gameMediator.OnLoadingScreenOpen -= this.OnLevelLoaded;
			this._isLoadingNow = false;
			this.Gui.Close(this.gameObject);
		}
	}
}
