// The host's part for the title/menu scene ("Menu"): scenes are not written, so this builds the
// level's objects out of the game's real classes, as Unity would load them.
using UnityEngine;

public static class MenuScene
{
	public static GameObject title, buttons, camera, optionsCamera, loadLevel;

	// Registers the level and loads it as the game's first scene.
	public static void Load()
	{
		Engine.Reset();
		Engine.levels["Menu"] = Build;
		Engine.LoadLevel("Menu");
	}

	static GameObject Make(string name, Vector3 position, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		if (parent) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size)
	{
		var go = Make(name, position);
		go.AddComponent<Collider>().size = size;
		return go;
	}

	public static void Build()
	{
		camera = Make("Camera", Vector3.zero);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFade>();
		var music = Make("Music", Vector3.zero);
		music.AddComponent<AudioSource>();
		music.AddComponent<VolumeFadeOut>();
		Make("LoadingCamera", Vector3.zero).AddComponent<Camera>().enabled = false;

		// The options panel lies in front of its own camera, away from the title.
		optionsCamera = Make("OptionsCamera", new Vector3(100, 0, 0));
		optionsCamera.AddComponent<Camera>();
		var optBlock = Box("OptionsBlock", new Vector3(100, 0, 2), new Vector3(20, 20, 0.1f));
		Box("Return", new Vector3(100, 0, 5), new Vector3(1, 1, 0.1f));
		Box("DeleteSavedGame", new Vector3(100, -1.5f, 5), new Vector3(1, 1, 0.1f));
		Box("Slider", new Vector3(100, 1.5f, 5), new Vector3(4, 0.5f, 0.1f)).AddComponent<Slider>();
		Make("DONTDESTROY", Vector3.zero);

		buttons = Make("Buttons", Vector3.zero, null, false);
		buttons.AddComponent<AudioSource>();
		loadLevel = Make("LoadLevel", new Vector3(0.5f, 0.5f, 0));
		loadLevel.AddComponent<GUIText>();
		loadLevel.AddComponent<LoadingProgress>();
		var names = new[] { "ButtonPlay", "ButtonAchievements", "ButtonOptions", "ButtonExit" };
		for (var i = 0; i < names.Length; i++)
		{
			var b = Make(names[i], new Vector3(0.5f, 0.7f - i * 0.15f, 0), buttons);
			b.AddComponent<GUITexture>().pixelInset = new Rect(-100, -30, 200, 60);
			if (i == 1) b.AddComponent<Achievements>();
			var menu = b.AddComponent<Menu>();
			menu.cam = camera;
			menu.optBlock = optBlock;
			menu.loadingGO = loadLevel;
		}

		var options = optionsCamera.AddComponent<OptionsMenu>();
		options.cam = camera;
		options.optBlock = optBlock;
		options.buttonClick = buttons;
		optionsCamera.AddComponent<SaveLoad>();

		Make("TitleFader", Vector3.zero);
		var fix = Make("menufucker", Vector3.zero);
		fix.AddComponent<GUITexture>();
		fix.AddComponent<Menu>();
		title = Make("Title", Vector3.zero);
		var opening = title.AddComponent<OpeningTitle>();
		opening.buttons = buttons;
		opening.facebook = Make("facebook", Vector3.zero, null, false);
		opening.twitter = Make("twitter", Vector3.zero, null, false);
		opening.facebook.AddComponent<Animation>();
		opening.twitter.AddComponent<Animation>();
		// The achievements and the bat easter egg: a tap on the Egg makes the bat fly.
		Make("Achievements", Vector3.zero).AddComponent<Achievements>().batAchievementId = "BatTouch";
		Box("Egg", new Vector3(3, -1.5f, 6), Vector3.one).tag = "Egg";
		var bat = Make("Bat", new Vector3(3, 1, 6));
		bat.AddComponent<Animator>();
		bat.AddComponent<AudioSource>();
		var wings = Make("BatWings", new Vector3(3, 1, 6));
		wings.AddComponent<Animator>();
		wings.AddComponent<Animation>();
		bat.AddComponent<BatEasterEgg>().bat = wings;
		title.AddComponent<Settings>();
		title.AddComponent<QuitOnBack>();
	}

	// Where a GUI texture (a menu or HUD button) is on the screen, in pixels.
	public static Vector2 Button(string name)
	{
		var p = GameObject.Find(name).transform.position;
		return new Vector2(p.x * Screen.width, p.y * Screen.height);
	}

	// Where a world point shows on the screen of a camera that faces +z (as the scene's cameras do).
	public static Vector2 OnScreen(GameObject cam, Vector3 world)
	{
		var d = world - cam.transform.position;
		var tan = Mathf.Clamp(cam.GetComponent<Camera>().fieldOfView / 2, 1, 89) * Mathf.Deg2Rad;
		var t = (float)System.Math.Tan(tan);
		return new Vector2((d.x / d.z / (t * Screen.width / Screen.height) + 1) / 2 * Screen.width, (d.y / d.z / t + 1) / 2 * Screen.height);
	}
}
