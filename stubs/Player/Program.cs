/*
 * Stand-in for the Unity player: builds the main scene's one object (GE_Assets and GE_Main with
 * the inspector values the scene gives), runs the player loop at 30 frames a second and reads
 * one command a line: wait S, tap X Y, down X Y, move X Y, up X Y, key NAME, show, quit.
 * Frames run in real time. Screen points are pixels from the bottom left of a 720x1280 portrait screen.
 * Options: --vnum V (default 1.2.0) and --skipMenus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float frameTime = 1f / 30f;

	static System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();
	static double _nextFrame;

	/// <summary>
	/// One frame, paced to real time as a device would run it, so web requests take their time.
	/// </summary>
	static void frame()
	{
		PlayerLoop.Frame(frameTime);
		_nextFrame += frameTime;
		double ahead = _nextFrame - _clock.Elapsed.TotalSeconds;
		if (ahead > 0) { System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead)); }
	}

	public static void Main(string[] args)
	{
		GameObject main = new GameObject("Main");
		GE_Assets assets = main.AddComponent<GE_Assets>();
		GE_Main game = main.AddComponent<GE_Main>();
		game.assets = assets;
		game.vnum = "1.2.0";
		game.buildNumber = 120;
		game.updateNotes = new List<string>();

		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--vnum") { game.vnum = args[++i]; }
			if (args[i] == "--skipMenus") { game.skipMenus = true; }
		}

		frame();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) { continue; }
			Vector3 pos = p.Length > 2 ? new Vector3(float.Parse(p[1]), float.Parse(p[2]), 0) : Vector3.zero;

			switch (p[0])
			{
				case "wait":
					for (int f = 0; f < Math.Round(float.Parse(p[1]) / frameTime); f++) { frame(); }
					break;
				case "tap":
					Input.SetMouse(pos, true, true, false);
					frame();
					Input.SetMouse(pos, false, false, true);
					frame();
					break;
				case "down": Input.SetMouse(pos, true, true, false); frame(); break;
				case "move": Input.SetMouse(pos, false, true, false); frame(); break;
				case "up": Input.SetMouse(pos, false, false, true); frame(); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(p[1])); frame(); break;
				case "show": show(); break;
				case "quit": PlayerLoop.Broadcast("OnApplicationQuit"); return;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}

		PlayerLoop.Broadcast("OnApplicationQuit");
	}

	/// <summary>
	/// Prints the current screen and each active object with text, a sprite or a collider.
	/// </summary>
	static void show()
	{
		MGMenuSystem menu = MGMenuSystem.instance;
		Console.WriteLine("screen: " + (menu.getCurrentScreen() == null ? "none" : menu.getCurrentScreen().GetType().Name));

		foreach (GameObject g in PlayerLoop.Objects())
		{
			Text text = g.GetComponent<Text>();
			MGBaseObject obj = g.GetComponent<MGBaseObject>();
			BoxCollider bc = g.GetComponent<BoxCollider>();
			bool hasText = text != null && text.enabled && text.text != string.Empty;
			bool hasSprite = obj != null && obj.spriteData != null && obj.visible;

			if (hasText || hasSprite || (bc != null && bc.enabled))
			{
				Vector3 sp = menu.uiCam.WorldToScreenPoint(g.transform.position);
				string colour = hasText ? string.Format(" #{0:X2}{1:X2}{2:X2}", (int)(text.color.r * 255), (int)(text.color.g * 255), (int)(text.color.b * 255)) : string.Empty;
				Console.WriteLine(string.Format("  {0}{1}{5} at {2:0} {3:0}{4}", g.name, hasText ? " \"" + text.text + "\"" : string.Empty, sp.x, sp.y, bc != null && bc.enabled ? " [tap]" : string.Empty, colour));
			}
		}
	}
}
