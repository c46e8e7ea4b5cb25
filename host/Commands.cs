/*
 * The host's typed commands (see README): each acts as a player would on the running game, then
 * lets a frame run so the game answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Commands reads the host's typed lines and turns each into input on the running game: object
/// lookup by name or path, button and pointer events, taps, contacts, waiting, and reports of
/// objects and prefs.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Set by "key" and kept pressed through the next command that runs a frame at the end of
	/// Execute, then released after that frame; "key" itself runs no frame.
	/// </summary>
	static string s_HeldKey;

	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		// Ends on end of input, on "quit", or when the game asks to quit; each way reaches
		// EngineHost.Quit below.
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			output.WriteLine("> " + line);
			if (line == "quit")
				break;
			// A failing command, such as an unknown object or an unparsable number, prints its
			// message and the loop goes on to the next line.
			try
			{
				Execute(line, output);
			}
			catch (Exception e)
			{
				output.WriteLine("error: " + e.Message);
			}
			if (EngineHost.QuitRequested)
				break;
		}
		EngineHost.Quit();
	}

	public static void Execute(string line, TextWriter output)
	{
		// Only the first space splits, so the argument may hold spaces: "hit Monkey coin" gives
		// "hit" and "Monkey coin".
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
		case "key":
			s_HeldKey = arg;
			Hold(arg, true);
			return;
		case "click":
			if (!Shown(arg, output))
				return;
			Find(arg).GetComponent<Button>().onClick.Invoke();
			break;
		case "down":
			if (!Shown(arg, output))
				return;
			Find(arg).GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(EventSystem.current));
			break;
		case "up":
			if (!Shown(arg, output))
				return;
			Find(arg).GetComponent<EventTrigger>().OnPointerUp(new PointerEventData(EventSystem.current));
			break;
		case "tap":
			// The object's world position goes through the main camera to a screen point. This
			// case steps here and again after the switch, so a tap runs two frames.
			Vector3 screen = Camera.main.WorldToScreenPoint(Find(arg).transform.position);
			EngineHost.Tap(new Vector2(screen.x, screen.y));
			EngineHost.Step();
			break;
		case "hit":
			GameObject[] touching = Pair(arg);
			EngineHost.Touch(touching[0], touching[1]);
			break;
		case "leave":
			GameObject[] parting = Pair(arg);
			// When the two objects are not touching, no frame runs.
			if (!EngineHost.Part(parting[0], parting[1]))
			{
				output.WriteLine(arg + " do not touch");
				return;
			}
			break;
		case "wait":
			EngineHost.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "show":
			output.WriteLine(Describe(Find(arg)));
			return;
		case "prefs":
			foreach (string entry in EngineHost.PrefsEntries())
				output.WriteLine(entry);
			return;
		default:
			output.WriteLine("unknown command: " + words[0]);
			return;
		}
		// Only commands that leave the switch by break reach this frame; the others return before
		// it.
		EngineHost.Step();
		if (s_HeldKey != null)
		{
			Hold(s_HeldKey, false);
			s_HeldKey = null;
		}
	}

	static void Hold(string name, bool held)
	{
		KeyCode key;
		// A name that parses as a KeyCode is set as a key, and any other name as a button.
		if (Enum.TryParse(name, out key))
			EngineHost.SetKey(key, held);
		else
			EngineHost.SetButton(name, held);
	}

	static bool Shown(string path, TextWriter output)
	{
		if (Find(path).activeInHierarchy)
			return true;
		output.WriteLine(path + " is not shown");
		return false;
	}

	// The two objects "A B" names; names may hold spaces: the split is where both sides name an object.
	static GameObject[] Pair(string arg)
	{
		// Each space is tried from the left, and the first split where both halves resolve wins:
		// "a b c" tries "a" | "b c" before "a b" | "c".
		for (int i = arg.IndexOf(' '); i >= 0; i = arg.IndexOf(' ', i + 1))
		{
			GameObject a = Lookup(arg.Substring(0, i)), b = Lookup(arg.Substring(i + 1));
			if (a != null && b != null)
				return new[] { a, b };
		}
		throw new ArgumentException("needs two objects");
	}

	public static GameObject Find(string path)
	{
		GameObject go = Lookup(path);
		if (go == null)
			throw new ArgumentException("no object " + path);
		return go;
	}

	/// <summary>
	/// An object by name or path; PATH[N] is the N-th (from 1) of the objects that answer to PATH,
	/// in the order of the hierarchy (the map's level buttons all share one name); a path may go on
	/// below it (PATH[N]/Star1).
	/// </summary>
	static GameObject Lookup(string path)
	{
		// "Enemies-l1[2]/Star1" gives path "Enemies-l1", index 2 and below-path "Star1"; the
		// below-path goes to Transform.Find as it stands.
		Match numbered = Regex.Match(path, @"^(.*?)\[(\d+)\](?:/(.*))?$");
		if (!numbered.Success)
			return EngineHost.FindAny(path);
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject root in EngineHost.Roots)
			Collect(root.transform, numbered.Groups[1].Value.Trim('/').Split('/'), found);
		int n = int.Parse(numbered.Groups[2].Value);
		// An index out of range gives null, which Find turns into "no object".
		if (n < 1 || n > found.Count)
			return null;
		if (!numbered.Groups[3].Success)
			return found[n - 1];
		Transform below = found[n - 1].transform.Find(numbered.Groups[3].Value);
		return below != null ? below.gameObject : null;
	}

	static void Collect(Transform t, string[] names, List<GameObject> found)
	{
		// The parts are matched from the last one upwards through the parents. The chain need not
		// reach a root, so "Chests/Chest" matches any Chest whose parent is named Chests. The walk
		// visits each object before its children, which gives the order that [N] counts in.
		Transform up = t;
		int i = names.Length - 1;
		while (i >= 0 && up != null && up.name == names[i])
		{
			up = up.parent;
			i--;
		}
		if (i < 0)
			found.Add(t.gameObject);
		foreach (Transform child in t)
			Collect(child, names, found);
	}

	public static string Describe(GameObject go)
	{
		// Each component present adds its part to the line; Graphic also matches Text and Image,
		// so a label reports both its text and its colour.
		string text = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position;
		Text label = go.GetComponent<Text>();
		if (label != null)
			text += " text \"" + label.text + "\"";
		Graphic graphic = go.GetComponent<Graphic>();
		if (graphic != null)
			text += " colour " + graphic.color;
		Image image = go.GetComponent<Image>();
		if (image != null)
			text += " fill " + image.fillAmount;
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null)
			text += " sound " + (audio.clip != null ? audio.clip.name : "none") + (audio.isPlaying ? " playing" : " stopped");
		Camera camera = go.GetComponent<Camera>();
		if (camera != null)
			text += " camera " + (camera.enabled ? "enabled" : "disabled");
		return text;
	}
}
