/*
 * Main builds the scene, with the cat when any argument is "cat", then reads standard input until
 * it ends or the game quits. Each line is split into words and handed to Run. Run sets the screen
 * size and platform before waking, wakes the host on the first other command, and otherwise writes
 * the engine's input fields or runs frames; only the frames command prints. Unknown commands and
 * unreadable numbers are answered "cannot read", and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds and wakes the scene, then reads the player's commands, one a line, from standard input
/// and prints what the screen would show.
/// </summary>
public static class Example
{
	static GameScene scene;
	/// <summary>
	/// Host.Wake runs once and lazily, so screen and platform lines can come first.
	/// </summary>
	static bool awake;
	/// <summary>
	/// Total frames run over all frames commands, shown in each printout.
	/// </summary>
	static int frame;

	public static void Main(string[] args)
	{
		scene = GameScene.Build(args.Contains("cat"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			// A missing word (IndexOutOfRangeException) or a bad number or platform name is
			// reported instead of ending the run.
			try
			{
				if (!Run(w)) Console.WriteLine("cannot read: " + line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("cannot read: " + line);
			}
			if (Application.quit)
			{
				Console.WriteLine("quit");
				return;
			}
		}
	}

	static float F(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static bool Run(string[] w)
	{
		// Once awake, a screen line falls through to the switch, finds no case and is answered
		// "cannot read".
		if (w[0] == "screen" && !awake)
		{
			Screen.width = int.Parse(w[1]);
			Screen.height = int.Parse(w[2]);
			return true;
		}
		if (w[0] == "platform")
		{
			Application.platform = Enum.Parse<RuntimePlatform>(w[1], true);
			return true;
		}
		if (!awake)
		{
			Host.Wake();
			awake = true;
		}
		switch (w[0])
		{
			case "mouse":
				Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0f);
				Input.mouseHeld = true;
				return true;
			case "release":
				Input.mouseHeld = false;
				return true;
			case "touch":
				Input.touches = new Touch[] { new Touch { position = new Vector2(F(w[1]), F(w[2])) } };
				return true;
			case "lift":
				Input.touches = new Touch[0];
				return true;
			case "puck":
				GameObject puck = scene.Puck;
				if (puck == null)
				{
					Console.WriteLine("no puck on the table");
					return true;
				}
				// The puck keeps its height; only x, z and the horizontal velocity change.
				puck.transform.position = new Vector3(F(w[1]), puck.transform.position.y, F(w[2]));
				puck.rigidbody.velocity = new Vector3(F(w[3]), 0f, F(w[4]));
				return true;
			case "frames":
				int count = int.Parse(w[1]);
				// Frames run one at a time, so frame counts only those actually run before a quit.
				for (int i = 0; i < count && !Application.quit; i++, frame++) scene.Frames(1);
				Print();
				return true;
		}
		return false;
	}

	static void Print()
	{
		CustomController c = scene.Controller;
		Console.WriteLine("frame " + frame + "  Lara_mode " + c.Lara_mode);
		Console.WriteLine("  score: " + c.Scoreboard_Text.text.Replace("\n", "\\n"));
		Vector3 menu = GameScene.PixelOf(scene.MenuText.transform.position);
		// The menu is printed only while it is active, in front of the camera and inside the
		// screen's pixel bounds.
		if (scene.MenuText.active && menu.z > 0f && menu.x >= 0f && menu.x <= Screen.width && menu.y >= 0f && menu.y <= Screen.height)
			Console.WriteLine("  menu: " + c.MenuText.text.TrimEnd().Replace("\n", "\\n"));
		if (GUI.drawn.Count > 0) Console.WriteLine("  gui: " + string.Join(" | ", GUI.drawn));
		GameObject puck = scene.Puck;
		Console.WriteLine("  your paddle " + scene.UserPaddle.position + "  computer paddle " + scene.ComputerPaddle.position + "  puck " + (puck == null ? "none" : puck.transform.position.ToString()));
		Console.WriteLine("  camera " + scene.Camera.transform.position + " angles " + scene.Camera.transform.eulerAngles);
		Console.WriteLine("  Lara plays " + (scene.Lara.animation.playing ?? "nothing") + (scene.Cat.active ? "  cat plays " + (scene.Cat.animation.playing ?? "nothing") : ""));
		Console.WriteLine("  menu sign at pixel " + GameScene.PixelOf(scene.MenuSign.transform.position) + "  exit sign at pixel " + GameScene.PixelOf(scene.ExitSign.transform.position));
		if (scene.Audio.played.Count > 0) Console.WriteLine("  sounds: " + string.Join(", ", scene.Audio.played));
		// Cleared after each printout, so the next one lists only the sounds played since.
		scene.Audio.played.Clear();
		Console.WriteLine("  overlay: " + (c.guiText.text ?? "").Replace("\n", "\\n"));
	}
}
