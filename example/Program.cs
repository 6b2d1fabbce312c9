// The start: loads the title/menu scene, runs the title, taps Options, the slider, Return,
// Achievements, the bat's Egg and Play, and prints what the GUI drew and what the engine logged as
// it goes, and the look sensitivity read and saved.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// How many Engine.log entries are already printed, so Report prints only newer ones.
	/// </summary>
	static int logged;
	/// <summary>
	/// The last GUI line printed; Report prints again only when it changes.
	/// </summary>
	static string shown = "";

	public static void Main()
	{
		// Set before the scene loads, so the scene's scripts see this folder from their first
		// frame.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "adventure-save");
		Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine("Options file: " + Path.Combine(Application.persistentDataPath, "SavedGame.txt"));
		MenuScene.Load();
		Play("title", 3.5f);
		Console.WriteLine("Look sensitivity read: " + Slider.sliderPercent);
		Tap("Options", MenuScene.Button("ButtonOptions"));
		var slider = GameObject.Find("Slider").collider.bounds;
		// The Slider box spans x 98 to 102 and y 1.25 to 1.75, so this aims at (101, 1.5), which
		// gives sliderPercent (101 - 98) / 4 = 0.75 if the ray hits it.
		Tap("Slider at three quarters", MenuScene.OnScreen(MenuScene.optionsCamera, slider.min + new Vector3(slider.size.x * 0.75f, slider.size.y / 2, 0)));
		Tap("Return", MenuScene.OnScreen(MenuScene.optionsCamera, GameObject.Find("Return").transform.position));
		Console.WriteLine("Look sensitivity saved: " + File.ReadAllLines(Path.Combine(Application.persistentDataPath, "SavedGame.txt"))[0]);
		Play("options closed", 1);
		Tap("Achievements", MenuScene.Button("ButtonAchievements"));
		Tap("Egg", MenuScene.OnScreen(MenuScene.camera, GameObject.Find("Egg").transform.position));
		Tap("Play", MenuScene.Button("ButtonPlay"));
		Play("loading", 6);
	}

	static void Tap(string what, Vector2 at)
	{
		Console.WriteLine("-- tap " + what + " at " + at);
		Engine.Tap(at);
		Report();
		Play(what, 0.5f);
	}

	static void Play(string what, float seconds)
	{
		Console.WriteLine("-- " + what + ": " + seconds + " s");
		// Each Step adds 1/60 s; the 1e-4 slack absorbs float drift, so 0.5 s runs 30 frames, not
		// 31.
		for (var end = Time.time + seconds; Time.time < end - 1e-4f;)
		{
			Engine.Step();
			Report();
		}
	}

	static void Report()
	{
		// Only the first line of each entry, since logged errors carry their stack trace after a
		// newline.
		foreach (var line in Engine.log.Skip(logged)) Console.WriteLine(Time.time.ToString("F2") + " log: " + line.Split('\n')[0]);
		logged = Engine.log.Count;
		var texts = GUI.drawn.Select(t => t.Length > 0 ? t : "(black screen)").ToList();
		// The loading text counts only while the LoadLevel object still exists and has text.
		if (MenuScene.loadLevel && MenuScene.loadLevel.guiText.text.Length > 0) texts.Add(MenuScene.loadLevel.guiText.text);
		var gui = string.Join(" | ", texts);
		if (gui != shown) Console.WriteLine(Time.time.ToString("F2") + " GUI: " + (gui.Length > 0 ? gui : "(nothing)"));
		shown = gui;
	}
}
