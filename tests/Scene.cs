using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: a clean engine and game state, the objects every play level holds, and taps on
// what the player sees.
static class Scene
{
	static readonly FieldInfo[] statics = typeof(Menu).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
	static readonly object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

	// The game's shared flags as they were at the start, a fresh save folder and no saves.
	static void Clean()
	{
		for (var i = 0; i < statics.Length; i++) statics[i].SetValue(null, initial[i]);
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		LevelSerializer.SavedGames.Clear();
		Inventory.items.Clear();
		LevelSerializer.IsDeserializing = false;
	}

	public static void Menu()
	{
		Clean();
		MenuScene.Load();
	}

	// Loads a play level: the camera, player, HUD, joysticks, inventory camera and loader that
	// every level has, then the level's own objects.
	public static void Level(string name, Action build = null)
	{
		Clean();
		Engine.Reset();
		Engine.levels[name] = () =>
		{
			Hud();
			build?.Invoke();
		};
		Engine.LoadLevel(name);
	}

	public static void Hud()
	{
		var cam = Make("Camera", Vector3.zero);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<CameraFade>();
		cam.AddComponent<CameraMatch>();
		cam.AddComponent<GetItem>();
		var inventory = Make("InventoryCamera", new Vector3(200, 0, 0), typeof(Camera), typeof(Inventory), typeof(ItemSelect));
		inventory.camera.enabled = false;
		inventory.GetComponent<ItemSelect>().cameraInventory = inventory.camera;
		var player = Make("Player", new Vector3(0, -20, -20));
		player.tag = "Player";
		player.AddComponent<Collider>();
		Gui("iMenu", 0.05f, 0.9f).guiTexture.enabled = true;
		Gui("iGUI", 0.95f, 0.9f).guiTexture.enabled = true;
		Gui("iGUIx", 0.95f, 0.75f).AddComponent<InvXGUI>();
		Gui("iInvX", 0.8f, 0.9f);
		Gui("iSkipDialog", 0.9f, 0.1f);
		Gui("iGUIQuestion1", 0.5f, 0.2f);
		Gui("iGUIQuestion2", 0.5f, 0.4f);
		Gui("iGUIXConvo", 0.95f, 0.5f).AddComponent<ConvoExit>();
		Gui("PuzzleZoomGUIx", 0.05f, 0.1f).AddComponent<PuzzleZoomQuit>();
		var joysticks = Make("Dual Joysticks", Vector3.zero);
		foreach (var side in new[] { "LeftJoystick", "RightJoystick" })
		{
			var stick = Make(side, Vector3.zero);
			stick.transform.parent = joysticks.transform;
			stick.AddComponent<Joystick>();
		}
		var music = Make("Music", Vector3.zero);
		music.AddComponent<AudioSource>();
		music.AddComponent<VolumeFadeOut>();
		Make("LoadingCamera", Vector3.zero).AddComponent<Camera>().enabled = false;
		var load = Make("LoadLevel", Vector3.zero);
		load.AddComponent<GUIText>();
		load.AddComponent<LoadingProgress>();
	}

	public static GameObject Make(string name, Vector3 position, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		foreach (var c in components) go.AddComponent(c);
		return go;
	}

	// An object the player can tap, in front of the camera at the origin.
	public static GameObject Tappable(string name, Vector3 position, params Type[] components)
	{
		var go = Make(name, position, components);
		go.AddComponent<Collider>();
		return go;
	}

	public static GameObject Gui(string name, float x, float y)
	{
		var go = Make(name, new Vector3(x, y, 0));
		go.AddComponent<GUITexture>().pixelInset = new Rect(-40, -40, 80, 80);
		go.guiTexture.enabled = false;
		return go;
	}

	public static void Tap(GameObject cam, string name, float hold = 0)
	{
		Engine.Tap(MenuScene.OnScreen(cam, GameObject.Find(name).transform.position), hold);
	}

	public static void Tap(string name, float hold = 0) { Tap(GameObject.Find("Camera"), name, hold); }

	// Runs frames until the condition holds (at most a minute) and returns the game time then.
	public static float Until(Func<bool> condition)
	{
		for (var end = Time.time + 60; !condition();)
		{
			Assert.True(Time.time < end, "timed out");
			Engine.Step();
		}
		return Time.time;
	}

	public static void TapGui(string name) { Engine.Tap(MenuScene.Button(name)); }

	// An inventory item, kept away until it is added to the inventory ("Crowbar" is "Crowbar_Inv").
	public static InventoryItemDescription Item(string name)
	{
		var go = Make(name + "_Inv", new Vector3(-300, -300, -300), typeof(InventoryItemDescription));
		go.AddComponent<Collider>().size = new Vector3(0.8f, 0.8f, 0.8f);
		go.tag = "Item";
		var item = go.GetComponent<InventoryItemDescription>();
		item.itemName = name;
		return item;
	}

	// Opens the inventory once the HUD is back and selects the item, as a player does.
	public static void Select(string item)
	{
		Until(() => GameObject.Find("iGUI").guiTexture.enabled && InventoryItemDescription.tapComplete);
		Engine.Run(0.4f);
		TapGui("iGUI");
		Engine.Step();
		Tap(GameObject.Find("InventoryCamera"), item + "_Inv");
		Engine.Run(0.4f);
	}
}
