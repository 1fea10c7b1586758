/*
 * Shows an error message box when SharedTime reports a time desync and hides it when sync returns.
 * It subscribes to SharedTime's events in Start and unsubscribes in OnDestroy.
 */
using PestelLib.ServerClientUtils;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class SyncBlocker : MonoBehaviour
	{
		private void Start()
		{
			this._sharedTime.OnTimeSync += this.OnTimeSync;
			this._sharedTime.OnTimeDesync += this.OnTimeDesync;
		}

		private void OnDestroy()
		{
			this._sharedTime.OnTimeSync -= this.OnTimeSync;
			this._sharedTime.OnTimeDesync -= this.OnTimeDesync;
		}

		private void OnTimeDesync()
		{
			// Every desync shows a new box and overwrites _blocker, so after repeated desyncs only
			// the latest box is hidden on resync.
			this._blocker = MessageBoxScreen.ShowError("time_sync_error_caption", "time_sync_error_description", null, null, null, null, null, "MessageBoxScreen");
		}

		private void OnTimeSync()
		{
			// _blocker stays set after hiding, so a later sync event calls Hide on the same object
			// again.
			if (this._blocker != null)
			{
				this._gui.Hide(this._blocker.gameObject, false);
			}
		}

		[DependencyAttribute]
		private Gui _gui;

		[DependencyAttribute]
		private SharedTime _sharedTime;

		private MessageBoxScreen _blocker;
	}
}
