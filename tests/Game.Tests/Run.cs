// Starts the game as the player stand-in does, against a settings and stats server on 127.0.0.1,
// and drives it with frames, touches and keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Run
{
	/// <summary>
	/// Body served to every request without a d query parameter; tests replace it before Boot to
	/// change the game's server settings.
	/// </summary>
	public static string settings = "{\"version\":\"1.2.0\"}";
	/// <summary>
	/// Holds the d values posted by the game, locked because the listener thread adds to it.
	/// </summary>
	public static List<string> stats = new List<string>();
	public static string host;
	/// <summary>
	/// Replaced on each Boot, so tests search only the logs of the current boot.
	/// </summary>
	public static StringWriter output;

	static Run()
	{
		HttpListener listener = new HttpListener();
		// The port comes from the process id, so separate test processes on one machine use
		// different ports: id 4321 gives 18765 + 321 = 19086.
		int port = 18765 + Environment.ProcessId % 1000;
		host = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(host + "/");
		listener.Start();
		new Thread(() =>
		{
			// Serves one request at a time on a background thread that ends with the process;
			// requests carrying d get "ok", all others the current settings.
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				string d = ctx.Request.QueryString["d"];
				if (d != null) { lock (stats) { stats.Add(d); } }
				byte[] body = Encoding.UTF8.GetBytes(d != null ? "ok" : settings);
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		}) { IsBackground = true }.Start();
	}

	/// <summary>Starts a fresh game; keepPrefs restarts it over the saved values of the last one.</summary>
	public static GE_Main Boot(string vnum = "1.2.0", bool skipMenus = true, bool keepPrefs = false, string serverHost = null)
	{
		PlayerLoop.Reset();
		// Every boot points the game at this server unless serverHost overrides it, for example
		// with an unreachable port to test failures.
		Environment.SetEnvironmentVariable("UNITY_STUB_HOST", serverHost ?? host);
		// Without keepPrefs the prefs file is deleted, so the game starts with no saved coins,
		// records or version; with keepPrefs the previous file is reloaded as it is.
		if (!keepPrefs)
		{
			string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
			File.Delete(prefs);
			Environment.SetEnvironmentVariable("UNITY_STUB_PREFS", prefs);
		}
		PlayerPrefs.Reload();
		output = new StringWriter();
		Console.SetOut(output);
		GameObject main = new GameObject("Main");
		GE_Main game = main.AddComponent<GE_Main>();
		game.assets = main.AddComponent<GE_Assets>();
		game.vnum = vnum;
		game.updateNotes = new List<string>();
		game.skipMenus = skipMenus;
		// One frame lets the component start and show its first screen before the caller inspects
		// it.
		Frame();
		return game;
	}

	public static void Frame() { PlayerLoop.Frame(1f / 30f); }

	/// <summary>Runs frames; realTime leaves web requests time to answer.</summary>
	public static void Wait(float seconds, bool realTime = false)
	{
		// Runs 30 frames per second: 1.5 seconds runs 45 frames, and realTime adds a 10 ms sleep
		// to each.
		for (int i = 0; i < seconds * 30; i++) { Frame(); if (realTime) { Thread.Sleep(10); } }
	}

	/// <summary>Runs frames in real time until the condition holds, for at most ten seconds.</summary>
	public static void Until(Func<bool> condition)
	{
		// 1000 frames with 10 ms sleeps set the ten-second ceiling; on timeout it returns without
		// failing, so callers assert afterwards.
		for (int i = 0; i < 1000 && !condition(); i++) { Frame(); Thread.Sleep(10); }
	}

	public static MGUIScreenBase screen { get { return MGMenuSystem.instance.getCurrentScreen(); } }

	public static Text text(string s)
	{
		foreach (GameObject g in PlayerLoop.Objects())
		{
			Text t = g.GetComponent<Text>();
			// Matches enabled labels by exact text, so spaces and case matter, and the first match
			// is returned.
			if (t != null && t.enabled && t.text == s) { return t; }
		}
		return null;
	}

	public static Transform obj(string name) { return PlayerLoop.Objects().Find(g => g.name == name).transform; }

	/// <summary>
	/// Converts a UI object's world position to screen coordinates through the UI camera so that
	/// taps land on it.
	/// </summary>
	public static Vector3 at(Component c) { return MGMenuSystem.instance.uiCam.WorldToScreenPoint(c.transform.position); }

	public static void Touch(Vector3 p, bool down, bool held, bool up) { Input.SetMouse(p, down, held, up); Frame(); }
	/// <summary>
	/// A tap takes two frames, a press with held set and then a release.
	/// </summary>
	public static void Tap(Vector3 p) { Touch(p, true, true, false); Touch(p, false, false, true); }
	public static void Tap(string s) { Tap(at(text(s))); }
	public static void Key(KeyCode k) { Input.PressKey(k); Frame(); }
}
