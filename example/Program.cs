/*
 * Drives a scene from console input without Unity. Main checks the scene name, start resets the
 * shared Host, Screen and Time state and loads the level, and command turns each input line into
 * axis, mouse or button state on Host before advancing fixed frames through run. After each
 * command, Main prints its reply and then screen's list of the texts drawn by GUI, which press
 * also searches to find a button to click.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

// Does Unity's part: loads a scene, runs its frames, feeds the player's input and shows what OnGUI drew.
public static class Game {
	/// <summary>
	/// Fixed frame length in seconds, so run(1) advances 50 frames.
	/// </summary>
	public const float frameTime = 0.02f;

	public static void start(string scene) {
		Screen.width = 1024;
		Screen.height = 768;
		Time.timeScale = 1;
		Host.axes.Clear();
		Host.mousePosition = Vector3.zero;
		Array.Clear(Host.mouseButtons);
		Host.Seed(1);
		Host.levelBuilder = level => {
			Debug.Log("level " + level + ": " + Scenes.names[level]);
			Scenes.build(level);
		};
		Host.LoadLevel(Array.IndexOf(Scenes.names, scene));
	}

	public static void run(float seconds) {
		// Math.Round rounds halves to even: 0.05 s is 2.5 frames and runs 2, and 0.01 s runs none.
		for (int i = (int) Math.Round(seconds / frameTime); i > 0; i--) {
			Host.Frame(frameTime);
		}
	}

	private static float number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static void press(int button, float seconds) {
		Host.mouseButtons[button] = true;
		// Math.Max keeps the button down for at least one frame, even for click's zero seconds;
		// then one frame runs with it released.
		run(Math.Max(seconds, frameTime));
		Host.mouseButtons[button] = false;
		run(frameTime);
	}

	// One command of the player's input; returns what it has to say, or null.
	public static string command(string line) {
		// Words are split on single spaces. A doubled space yields an empty word that float.Parse
		// rejects with a FormatException, and too few words throw IndexOutOfRangeException.
		string[] words = line.Trim().Split(' ');
		switch (words[0]) {
			case "wait":
				run(number(words[1]));
				return null;
			case "move":
				Host.axes["Horizontal"] = number(words[1]);
				Host.axes["Vertical"] = number(words[2]);
				run(number(words[3]));
				Host.axes.Clear();
				return null;
			case "mouse":
				Host.mousePosition = new Vector3(number(words[1]), number(words[2]), 0);
				run(frameTime);
				return null;
			case "click":
				press(0, 0);
				return null;
			case "hold":
				press(0, number(words[1]));
				return null;
			case "block":
				press(1, number(words[1]));
				return null;
			case "press":
				// Skips the six characters of "press ", so the rest, spaces included, must match
				// the button text exactly.
				string text = line.Trim().Substring(6);
				Drawn button = Host.drawn.Find(d => d.kind == "button" && d.text == text);
				if (button == null) {
					return "no button: " + text;
				}
				// GUI rects count y from the top and the mouse counts it from the bottom, so the
				// centre is flipped: a 40-high button at y 100 is clicked at y 768 - 120 = 648.
				Host.mousePosition = new Vector3(button.rect.x + button.rect.width / 2, Screen.height - button.rect.y - button.rect.height / 2, 0);
				press(0, 0);
				return null;
			case "look":
				return look();
		}
		return "unknown command: " + line;
	}

	private static string look() {
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in Host.sceneObjects) {
			if (go.tag != "Untagged") {
				Vector3 screen = Camera.main ? Camera.main.WorldToScreenPoint(go.transform.position) : Vector3.zero;
				sb.AppendLine(go.tag + " " + go.name + " at " + go.transform.position + " screen " + screen);
			}
		}
		return sb.ToString().TrimEnd();
	}

	public static string screen() {
		StringBuilder sb = new StringBuilder();
		foreach (Drawn d in Host.drawn) {
			if (d.kind != "texture" && !string.IsNullOrEmpty(d.text)) {
				sb.AppendLine(d.kind + " \"" + d.text + "\"");
			}
		}
		return sb.ToString().TrimEnd();
	}

	public static int Main(string[] args) {
		string scene = args.Length > 0 ? args[0] : "menu";
		if (Array.IndexOf(Scenes.names, scene) < 0) {
			Console.Error.WriteLine("Scenes: " + string.Join(", ", Scenes.names));
			return 1;
		}
		Host.output = line => Console.WriteLine(Time.time.ToString("F2", CultureInfo.InvariantCulture) + " " + line);
		start(scene);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "") {
				continue;
			}
			Console.WriteLine("> " + line);
			string said = command(line);
			if (said != null) {
				Console.WriteLine(said);
			}
			Console.WriteLine(screen());
		}
		return 0;
	}
}
