/*
 * Signs the player into Play Games and links that account to the server player. Login activates
 * the platform and stores the callback, then authenticates unless already signed in. On success it
 * runs a local login command and asks the server to attach the Play Games id. A success response
 * completes login; otherwise the player chooses whether to adopt the server's other progress. A
 * failed request or a connection problem still reports success, and each request outcome removes
 * the connection-problem handler.
 */
using System;
using Fencing;
using GooglePlayGames;
using JetBrains.Annotations;
using PestelLib.ServerClientUtils;
using PestelLib.ServerShared;
using PestelLib.SharedLogicClient;
using UnityDI;
using UnityEngine;

namespace PlayGamesIntegration
{
	public class PlayGamesController : MonoBehaviour
	{
		[Dependency, UsedImplicitly] private CommandProcessor _commandProcessor;
		[Dependency, UsedImplicitly] private RequestQueue _requestQueue;

		/// <summary>
		/// Starts as an empty action, so the handlers can invoke it before any Login call without a
		/// null check.
		/// </summary>
		private Action<bool> OnLoginResult = (bool success)=>{};

		public bool IsAuthenticated
		{
			get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
		}

		public void Login(Action<bool> onLoginResult, bool silent = false)
		{
			PlayGamesPlatform.Activate();

			// Only one callback is kept, so a second Login before the first finishes replaces it.
			OnLoginResult = onLoginResult;
			if (PlayGamesPlatform.Instance.IsAuthenticated() == true)
			{
				OnAuthentificationResult(true, "Success!");
			}
			else
			{
				PlayGamesPlatform.Instance.Authenticate(OnAuthentificationResult, silent);
			}
		}

		public void Logout()
		{
			if (PlayGamesPlatform.Instance.IsAuthenticated() == true)
			{
				PlayGamesPlatform.Instance.SignOut();
			}
		}

		private void OnAuthentificationResult(bool success, string message)
		{
			if (success == true)
			{
				_commandProcessor.ExecuteCommand(new S.CommandPlayGamesLogin()
				{
					PlayGamesUserId = PlayGamesPlatform.Instance.GetUserId()
				});
				_requestQueue.OnConnectionProblem += OnConnectionProblem;
				_requestQueue.SendRequest(new S.Request
				{
					SetPlayGamesIdRequest = new S.SetPlayGamesIdRequest
					{
						PlayGamesId = PlayGamesPlatform.Instance.GetUserId()
					}
				}, OnSetIdRequestComplete, null, null, OnSetIdRequestFailed);
			}
			else
			{
				OnLoginResult(false);
			}
		}

		private void OnMigrationConfirmed(S.SetPlayGamesIdResponse playGamesResponce)
		{
			// This is set before the new id is saved to PlayerPrefs and applied through the
			// override command.
			_requestQueue.DisableWritePlayerIdFromResponse = true;
			PlayerPrefs.SetInt("PlayerId", playGamesResponce.NewPlayerId);
			PlayerPrefs.Save();
			_commandProcessor.ExecuteCommand(new S.CommandOverrideUserId()
			{
				NewId = playGamesResponce.NewPlayerId
			});
			MessageBoxScreen.Show("progress_transfered_caption", "progress_transfered_description");
			OnLoginResult(true);
		}

		/// <summary>
		/// Declining reports success at once, then forces the server to bind the id anyway and
		/// ignores the response.
		/// </summary>
		private void OnMigrationRejected()
		{
			OnLoginResult(true);
			_requestQueue.SendRequest(new S.Request
			{
				SetPlayGamesIdRequest = new S.SetPlayGamesIdRequest
				{
					PlayGamesId = PlayGamesPlatform.Instance.GetUserId(),
					Forced = true
				}
			}, (response, data) => { });
		}

		private void OnSetIdRequestComplete(S.Response response, S.DataCollection container)
		{
			_requestQueue.OnConnectionProblem -= OnConnectionProblem;
			var resp = CommonSerializer.Deserialize<S.SetPlayGamesIdResponse>(container.Data);
			if (resp.Success == true)
			{
				OnLoginResult(true);
			}
			else
			{
				MessageBoxScreen.Show("play_services_login_result", "play_services_migrate_progress", "common_yes",
					"common_no",
					() => OnMigrationConfirmed(resp),
					OnMigrationRejected);
			}
		}

		private void OnSetIdRequestFailed(S.Response response, Exception exception)
		{
			_requestQueue.OnConnectionProblem -= OnConnectionProblem;
			// A failed link request does not fail login; the player stays signed in locally.
			OnLoginResult(true);
		}

		private void OnConnectionProblem(S.Response response, Exception exception)
		{
			_requestQueue.OnConnectionProblem -= OnConnectionProblem;
			OnLoginResult(true);
		}
	}
}
