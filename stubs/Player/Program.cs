// The player: does the host's part for the game (loads the scene, runs its frames, feeds it touches and keys)
// and takes typed commands on standard input. Not Unity: a plain stand-in for the engine's player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Scene.Load(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length > 0 && !Command(line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries)))
			{
				Console.WriteLine("cannot read: " + line.Trim());
			}
		}
		Host.SavePrefs();
	}

	// carries out one typed command; false when it cannot be read
	public static bool Command(string[] w)
	{
		float x, y;
		switch (w[0])
		{
			case "tap":
				if (w.Length != 3 || !Number(w[1], out x) || !Number(w[2], out y))
				{
					return false;
				}
				Touch(x, y, TouchPhase.Began);
				Touch(x, y, TouchPhase.Ended);
				return true;
			case "touch":
				TouchPhase phase;
				if (w.Length != 4 || !Number(w[1], out x) || !Number(w[2], out y) || !Enum.TryParse(w[3], true, out phase))
				{
					return false;
				}
				Touch(x, y, phase);
				return true;
			case "key":
				KeyCode key;
				if (w.Length != 2 || !Enum.TryParse(w[1], true, out key))
				{
					return false;
				}
				Host.PressKey(key);
				Host.Frame();
				Host.ReleaseKey(key);
				Host.Frame();
				return true;
			case "wait":
				float s;
				if (w.Length != 2 || !Number(w[1], out s))
				{
					return false;
				}
				Wait(s);
				return true;
			case "show":
				if (w.Length != 1)
				{
					return false;
				}
				Console.Write(Show());
				return true;
		}
		return false;
	}

	public static void Touch(float x, float y, TouchPhase phase)
	{
		Touch t = new Touch();
		t.position = new Vector2(x, y);
		t.phase = phase;
		Host.SetTouches(t);
		Host.Frame();
	}

	// s seconds of game time
	public static void Wait(float s)
	{
		for (float done = 0; done < s; )
		{
			Host.Frame();
			done += Time.deltaTime > 0 ? Time.deltaTime : 0.02f;
		}
	}

	// what the screen shows: the active objects found by name, then each enabled text and image on an active object
	public static string Show()
	{
		List<string> lines = new List<string>();
		lines.Add("objects: " + string.Join(", ", Host.Found.Where(Host.IsActive).Select(o => o.name)));
		foreach (GameObject o in Host.Objects.Where(Host.IsActive))
		{
			Text t = Host.Components(o).OfType<Text>().FirstOrDefault();
			if (t != null && t.enabled && !string.IsNullOrEmpty(t.text))
			{
				lines.Add(o.name + ": " + t.text.Replace("\r\n", " "));
			}
			RawImage r = Host.Components(o).OfType<RawImage>().FirstOrDefault();
			if (r != null && r.enabled && r.texture != null)
			{
				lines.Add(o.name + ": " + r.texture.name);
			}
		}
		return string.Join("\n", lines) + "\n";
	}

	private static bool Number(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}
}
