/*
 * Saves the serialized shared-logic state to disk after each processed command, but not while a
 * fight is in progress. The constructor injects dependencies and subscribes to the processor's
 * event, and Dispose unsubscribes. Before each write, the previous save file is copied to a backup
 * path. A CRC32 of the new bytes and the save version are then stored in player prefs and flushed.
 */
using System;
using System.IO;
using PestelLib.ClientConfig;
using PestelLib.ServerShared;
using PestelLib.SharedLogicClient;
using PestelLib.Utils;
using UnityDI;

namespace Fencing
{
	public class CommandProcessorEventHandler : IDisposable
	{
		[Dependency]
		private CommandProcessor _commandProcessor;
		[Dependency]
		private Config _config;
		[Dependency]
		private GameBBMediator _gameBbMediator;

		public CommandProcessorEventHandler()
		{
			// BuildUp must run before the subscription below, because it fills _commandProcessor.
			ContainerHolder.Container.BuildUp(this);
			_commandProcessor.OnCommandProcessed += CommandProcessorOnOnCommandProcessed;
		}

		public void Dispose()
		{
			_commandProcessor.OnCommandProcessed -= CommandProcessorOnOnCommandProcessed;
		}
		private void CommandProcessorOnOnCommandProcessed()
		{
			if(_gameBbMediator.IsInFight)
				return;

			var state = ContainerHolder.Container.Resolve<PestelLib.SharedLogic.SharedLogicCore>().SerializedState;
			if (File.Exists(TaskInitPlayerState.SavePath))
			{
				// The overwrite flag lets each backup replace the previous one.
				File.Copy(TaskInitPlayerState.SavePath, TaskInitPlayerState.SavePathBak, true);
			}
			File.WriteAllBytes(TaskInitPlayerState.SavePath, state);
			uint crc = Crc32.Compute(state);
			PlayerPrefsCached.SetInt("SaveCRC", (int)crc);
			PlayerPrefsCached.SetInt("SaveVersion", TaskInitPlayerState.SaveVersion);
			// Force immediate state save after each command
			UnityEngine.PlayerPrefs.Save();
		}
	}
}
