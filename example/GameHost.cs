// The host's commands: runs frames at 1 / Application.targetFrameRate and turns typed commands
// into input (wait, tap, press BUTTON, back, show, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class GameHost
{
	/// <summary>The middle of the screen: the play field.</summary>
	public static readonly Vector3 FieldPoint = new Vector3(240f, 400f, 0f);

	public static float FrameTime { get { return 1f / Application.targetFrameRate; } }

	public static void Frame() { EngineHost.Step(FrameTime); }

	public static void Wait(float seconds)
	{
		// Rounds to whole frames: 0.5 s at 60 fps is 30 frames, and anything under half a frame
		// runs none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; --i) Frame();
	}

	/// <summary>Press and release at a screen point, one frame each.</summary>
	public static void Click(Vector3 point)
	{
		EngineHost.MouseDown(point);
		// The press needs its own frame before the release, or scripts would never see the button
		// held down.
		Frame();
		EngineHost.MouseUp(point);
		Frame();
	}

	public static void Tap() { Click(FieldPoint); }

	public static void Back()
	{
		// Only a key release is sent, followed by one frame so scripts can read it.
		EngineHost.KeyUp(KeyCode.Escape);
		Frame();
	}

	/// <summary>Clicks the named button of an open screen; false when none shows.</summary>
	public static bool Press(string name)
	{
		foreach (GameObject root in Roots())
		{
			EX2D_Button button = FindButton(root.transform, name);
			if (button == null) continue;
			// The screen point comes from the GUI camera of the controller the button reports to.
			Camera camera = button.CallBackClass.GetComponent<EX2D_GUIController>().GUICamera;
			Click(camera.WorldToScreenPoint(button.transform.position));
			return true;
		}
		return false;
	}

	static EX2D_Button FindButton(Transform t, string name)
	{
		if (!t.gameObject.activeInHierarchy) return null;
		// A match needs the name, a BoxCollider and an EX2D_Button all on the same object.
		if (t.name == name && t.GetComponent<BoxCollider>() != null && t.GetComponent<EX2D_Button>() != null) return t.GetComponent<EX2D_Button>();
		foreach (Transform child in t)
		{
			EX2D_Button found = FindButton(child, name);
			if (found != null) return found;
		}
		return null;
	}

	static IEnumerable<GameObject> Roots()
	{
		foreach (string name in new[] { "UI Root (2D) Portrait", "Game" })
		{
			GameObject root = GameObject.Find(name);
			if (root != null) yield return root;
		}
	}

	/// <summary>The app and game states, the score, and every shown label.</summary>
	public static string Show()
	{
		List<string> lines = new List<string>
		{
			"App: " + App.State.CurrentStateNo + "  Game: " + App.GameControl.GetCurrentStateNo() + "  Score: " + App.GameControl.Score
		};
		foreach (GameObject root in Roots()) Collect(root.transform, root.name, lines);
		return string.Join("\n", lines);
	}

	static void Collect(Transform t, string path, List<string> lines)
	{
		// A zero x scale counts as hidden, so that object and all its children are skipped.
		if (!t.gameObject.activeInHierarchy || t.localScale.x == 0f) return;
		exSpriteFont label = t.GetComponent<exSpriteFont>();
		if (label != null && label.text != string.Empty) lines.Add("  " + path + ": " + label.text.Replace("\n", " / "));
		foreach (Transform child in t) Collect(child, path + "/" + child.name, lines);
	}

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Run(string line)
	{
		// Splits into at most two words, so "press A B" gives "press" and "A B".
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		float seconds;
		switch (words[0])
		{
		case "wait":
			// Parses with the invariant culture, so "0.5" works whatever the locale; a missing or
			// bad number prints the help text.
			if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) goto default;
			Wait(seconds); break;
		case "tap": Tap(); break;
		case "press": if (words.Length < 2) goto default; if (!Press(words[1])) Console.WriteLine("No button " + words[1] + " shows."); break;
		case "back": Back(); break;
		case "show": Console.WriteLine(Show()); break;
		// Sends OnApplicationQuit to the scripts, and the false result ends the caller's loop.
		case "quit": EngineHost.Quit(); return false;
		default: Console.WriteLine("Commands: wait SECONDS, tap, press BUTTON, back, show, quit"); break;
		}
		return true;
	}
}
