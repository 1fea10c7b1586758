/*
 * Loads the AISportsman prefab and creates two sportsmen from it, facing each other across the
 * origin. Each gets a tag and name ("Player" or "Opponent") so the tag-based container
 * registrations can find its components, plus its own movement, control and customization
 * components.
 */
using PestelLib.TaskQueueLib;
using UnityEngine;

namespace Fencing
{
	public class TaskMakePlayers : Task
	{
		public override void Run()
		{
			var sportsmanPrefab = Resources.Load<GameObject>("AISportsman");
			MakePlayer(sportsmanPrefab);
			MakeOpponent(sportsmanPrefab);
			OnComplete(this);
		}

		private static void MakePlayer(GameObject sportsmanPrefab)
		{
			// The player stands at x = -1.5 facing +90 degrees about Y. The opponent mirrors this
			// at x = +1.5 facing 270 degrees.
			var go = (GameObject)Object.Instantiate(sportsmanPrefab, new Vector3(-1.5f, 0.755f, 0.518f), Quaternion.Euler(0, 90f, 0));
			go.tag = "Player";
			go.name = "Player";
			go.AddComponent<PlayerMovement>();
			var player = go.AddComponent<Player>();
			player.IsMainPlayer = true;
			// Both sportsmen are given the same priority of -1.
			player.Priority = -1;
			go.AddComponent<PlayerMovementUI>();
			go.AddComponent<SportsmanCustomization>();
			go.AddComponent<ShadowProjectorAligner>();
		}

		private void MakeOpponent(GameObject sportsmanPrefab)
		{
			var go = (GameObject)Object.Instantiate(sportsmanPrefab, new Vector3(1.5f, 0.755f, 0.518f), Quaternion.Euler(0, 270, 0));
			go.tag = "Opponent";
			go.name = "Opponent";
			go.AddComponent<AIMovement>();
			var ai = go.AddComponent<AISportsman>();
			// The opponent's AI runs in Normal brain mode.
			ai.BrainMode = AIMode.Normal;
			ai.Priority = -1;
			go.AddComponent<SportsmanCustomizationAI>();
		}
	}
}
