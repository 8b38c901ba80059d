using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene as the example does and reads what the game shows.
public static class Play {
	public static readonly List<string> log = new List<string>();

	public static void start(string scene) {
		// The log is static and shared, so it is cleared here; the assembly attribute keeps tests
		// from running at once and mixing their output.
		log.Clear();
		Host.output = line => log.Add(line);
		Game.start(scene);
	}

	public static ConductorScript conductor { get { return GameObject.FindWithTag("Conductor").GetComponent<ConductorScript>(); } }
	public static GameObject player { get { return GameObject.FindWithTag("Player"); } }
	public static GameObject[] enemies { get { return GameObject.FindGameObjectsWithTag("Enemy"); } }
	public static float songTime { get { return Camera.main.audio.time; } }

	public static List<TimelineEvent> events(TimelineEvent first) {
		List<TimelineEvent> list = new List<TimelineEvent>();
		for (TimelineEvent e = first; e != null; e = e.next) {
			list.Add(e);
		}
		return list;
	}

	public static T find<T>() where T : Component {
		GameObject go = System.Array.Find(Host.sceneObjects, o => o.GetComponent<T>() != null);
		// Array.Find returns null when no scene object has a T, and this line then throws.
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Counts game time, not wall time, and checks done before each frame, so it runs no frame when
	/// done is already true.
	/// </summary>
	public static void until(Func<bool> done, float seconds = 100) {
		for (float t = 0; !done(); t += Game.frameTime) {
			Assert.True(t < seconds, "timed out");
			Game.run(Game.frameTime);
		}
	}

	public static void startSongAt(float seconds) {
		conductor.fStartTimeline = seconds;
		until(() => conductor.playing);
	}

	public static void clickOn(GameObject go) {
		Host.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
		Game.command("click");
	}

	public static List<string> texts() {
		return Host.drawn.FindAll(d => d.text != null).ConvertAll(d => d.text);
	}

	public static int score() {
		// The score is the drawn text whose rect starts at (10, 5).
		return int.Parse(Host.drawn.Find(d => d.rect.x == 10 && d.rect.y == 5).text);
	}

	// Enemies where the test needs them: released by the director and set in place.
	public static GameObject[] enemiesAt(params Vector3[] offsets) {
		until(() => enemies.Length > 0, 10);
		// Sends spawnEnemy until there are as many enemies as offsets.
		while (enemies.Length < offsets.Length) {
			conductor.director.SendMessage("spawnEnemy");
		}
		GameObject[] placed = enemies;
		for (int i = 0; i < offsets.Length; i++) {
			// Offsets are in the player's frame: forward * 2.5 puts the enemy 2.5 units in front
			// of the player, whichever way it faces.
			placed[i].transform.position = player.transform.position + player.transform.rotation * offsets[i];
		}
		return placed;
	}
}
