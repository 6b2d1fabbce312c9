/*
 * Drives the game's cutscene scripts through the test engine's simulated clock and checks their
 * timing and side effects. Each test builds a level with Scene.Level and wires the cutscene
 * component's public fields to stub objects. It then advances time with Engine.Run, Engine.Step or
 * Scene.Until and reads back active flags, enabled cameras, drawn GUI text and the lines
 * Engine.log records for sounds and level loads. Static fields such as
 * CameraMatch.miscStopTouches, CollectableCoins.coinsSpent and VolumeFadeOut.fadeOutMusic are set
 * before a step or read after it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CutsceneTests
{
	/// <summary>
	/// Builds the object 50 units above the origin and deactivates it before returning it.
	/// GameObject.Find skips inactive objects, so a lookup by name stays null until a script
	/// switches the object on; the opening test uses this to time when faceCamera appears.
	/// </summary>
	static GameObject Off(string name, params Type[] components)
	{
		var go = Scene.Make(name, new Vector3(0, 50, 0), components);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Counts exact matches only, so a clip started twice gives 2; the tests use this to prove a
	/// sound plays once and is not restarted by a repeated trigger.
	/// </summary>
	static int Count(string line) { return Engine.log.Count(l => l == line); }

	[Fact]
	public void TheOpeningRunsOnceFromItsAnimationEventToTheLetter()
	{
		// Captured by the builder so that the assertions after the level is built can read the
		// component's fields.
		Opening opening = null;
		Scene.Level("Graveyard_Opening", () =>
		{
			Scene.Make("Trigger", Vector3.zero, typeof(OpeningVar));
			opening = Scene.Make("Opening", Vector3.zero, typeof(Light), typeof(Opening)).GetComponent<Opening>();
			// The stubs are assigned by field name through reflection, so each listed name must
			// match a public field on Opening exactly; for any other name GetField returns null
			// and the SetValue call throws.
			foreach (var name in new[] { "music", "digging", "twigSnap", "evilLaugh" }) typeof(Opening).GetField(name).SetValue(opening, Scene.Make(name, Vector3.zero, typeof(AudioSource)));
			foreach (var name in new[] { "ghost", "treeCamAni", "newspaper" }) typeof(Opening).GetField(name).SetValue(opening, Scene.Make(name, Vector3.zero, typeof(Animation)));
			foreach (var name in new[] { "hello1", "hello2" }) typeof(Opening).GetField(name).SetValue(opening, Scene.Make(name, Vector3.zero, typeof(GUIText)));
			// These five start inactive so the test can watch the cutscene switch them on at set
			// times.
			foreach (var name in new[] { "dust", "faceCamera", "attackCamera", "letter", "graveDigger2" }) typeof(Opening).GetField(name).SetValue(opening, Off(name));
			opening.graveDigger1 = Scene.Make("graveDigger1", Vector3.zero);
			// The main camera is not made here; it is found by name in the level Scene.Level sets
			// up.
			opening.mainCam = GameObject.Find("Camera");
			opening.newsCam = Scene.Make("NewsCam", Vector3.zero, typeof(Camera));
			opening.newsCam.camera.enabled = false;
			opening.openCam = Scene.Make("OpenCam", Vector3.zero, typeof(Camera)).camera;
			opening.treeCam = Scene.Make("TreeCam", Vector3.zero, typeof(Camera)).camera;
			// Everything the cutscene turns on later starts off, so each Scene.Until below waits
			// for the script itself to enable it.
			opening.hello1.guiText.enabled = opening.hello2.guiText.enabled = opening.treeCam.enabled = false;
		});
		// A full second with the trigger unset must not start the music: the sequence waits for
		// OpeningVar.
		Engine.Run(1);
		Assert.Equal(0, Count("Sound music plays"));
		GameObject.Find("Trigger").SendMessage("SetVarOn");
		// start is the time the music began; every later window is an offset from it, each 0.02 s
		// wide.
		var start = Scene.Until(() => Count("Sound music plays") == 1);
		// A second SetVarOn must not begin the sequence again, so digging has still played only
		// once.
		GameObject.Find("Trigger").SendMessage("SetVarOn");
		Assert.Equal(1, Count("Sound digging plays"));
		// Offsets from start: faceCamera at 12 s, treeCam at 15, hello1 shown at 18 and hidden at
		// 20, hello2 shown at 25 and hidden at 27, and the letter at 34.9.
		Assert.InRange(Scene.Until(() => GameObject.Find("faceCamera")) - start, 12, 12.02f);
		Assert.False(opening.mainCam.camera.enabled);
		Assert.InRange(Scene.Until(() => opening.treeCam.enabled) - start, 15, 15.02f);
		Assert.True(opening.mainCam.camera.enabled && !opening.openCam.enabled);
		Assert.InRange(Scene.Until(() => opening.hello1.guiText.enabled) - start, 18, 18.02f);
		Assert.Equal(1, Count("Sound twigSnap plays"));
		Assert.True(opening.openCam.enabled && !opening.treeCam.enabled);
		Assert.InRange(Scene.Until(() => !opening.hello1.guiText.enabled) - start, 20, 20.02f);
		Assert.InRange(Scene.Until(() => opening.hello2.guiText.enabled) - start, 25, 25.02f);
		Assert.True(opening.dust.activeSelf && opening.ghost.animation.isPlaying);
		Assert.InRange(Scene.Until(() => !opening.hello2.guiText.enabled) - start, 27, 27.02f);
		Assert.InRange(Scene.Until(() => opening.letter.activeSelf) - start, 34.9f, 34.92f);
		Assert.Equal(2, Count("Sound twigSnap plays"));
		Assert.Equal(1, Count("Sound evilLaugh plays"));
		Assert.True(opening.graveDigger2.activeSelf && !opening.graveDigger1.activeSelf);
		Assert.False(opening.mainCam.activeSelf);
		Assert.True(opening.newsCam.camera.enabled);
		Assert.True(opening.newspaper.animation.isPlaying);
		// light is the Light added to the Opening object itself when the level was built.
		Assert.False(opening.light.enabled);
		// After about 35 seconds the music is still counted once, so nothing in the sequence
		// restarts it.
		Assert.Equal(1, Count("Sound music plays"));
	}

	// The credits level's own objects: the rising stats panel, its prompt and what a tap goes on with.
	static void Credits()
	{
		var stats = Scene.Make("PlayerStats", Vector3.zero, typeof(SM_moveThis));
		// A speed of 1 is what makes the panel climb; the test reads its y both while it moves and
		// while it is held.
		stats.GetComponent<SM_moveThis>().translationSpeedY = 1;
		Scene.Tappable("Continue", new Vector3(0, 0, 3), typeof(DoSomethingScript)).tag = "ActionObject";
		var credits = Scene.Make("CreditsRoll", Vector3.zero, typeof(Opening)).GetComponent<Opening>();
		// The same Opening component serves the credits when this flag is set; it gets only the
		// fields assigned here, and the credits test still expects no errors.
		credits.credits = true;
		credits.digging = Scene.Make("Digging", Vector3.zero, typeof(AudioSource));
		credits.playerStats = stats;
		credits.tapToCont = Scene.Gui("TapToContinue", 0.5f, 0.1f).guiTexture;
	}

	[Fact]
	public void TheCreditsWaitForTapsAndEndByTheCoinsSpent()
	{
		// Runs the whole roll twice: 3 coins spent ends in the menu with the music fading, 10 ends
		// in CarTrunkTrueEnding with fadeOutMusic left false.
		foreach (var spent in new[] { 3, 10 })
		{
			// Rebuilding the level on each pass gives fresh objects; coinsSpent is static and is
			// set afresh on each pass.
			Scene.Level("Credits", Credits);
			GameObject stats = GameObject.Find("PlayerStats"), prompt = GameObject.Find("TapToContinue");
			CollectableCoins.coinsSpent = spent;
			Scene.Tap("Continue");
			// The first tap starts the roll; the prompt returns 4.3 to 4.4 s later with the panel
			// stopped at y 3.3.
			Assert.InRange(Scene.Until(() => prompt.guiTexture.enabled), 4.3f, 4.4f);
			Assert.Equal(3.3f, stats.transform.position.y);
			// Two idle seconds leave the panel where it was, so it only moves between taps.
			Engine.Run(2);
			Assert.Equal(3.3f, stats.transform.position.y);
			Scene.Tap("Continue");
			Assert.False(prompt.guiTexture.enabled);
			Scene.Until(() => prompt.guiTexture.enabled);
			// The second stop is one unit above the first, at y 4.3.
			Assert.Equal(4.3f, stats.transform.position.y);
			Scene.Tap("Continue");
			Assert.Contains("LoadLevelAsync " + (spent == 10 ? "CarTrunkTrueEnding" : "Menu"), Engine.log);
			Assert.Equal(spent != 10, VolumeFadeOut.fadeOutMusic);
			// One more frame lets the camera fade begin; an alpha above zero shows the screen has
			// started to darken.
			Engine.Step();
			Assert.True(GameObject.Find("Camera").GetComponent<CameraFade>().alpha > 0);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void TheCreditsRunOnceAfterTheOpeningOfTheSameSession()
	{
		Scene.Level("Graveyard_Opening", () =>
		{
			Scene.Make("Trigger", Vector3.zero, typeof(OpeningVar));
			var opening = Scene.Make("Opening", Vector3.zero, typeof(Opening)).GetComponent<Opening>();
			opening.music = Scene.Make("music", Vector3.zero, typeof(AudioSource));
			opening.digging = Scene.Make("digging", Vector3.zero, typeof(AudioSource));
		});
		GameObject.Find("Trigger").SendMessage("SetVarOn");
		// One frame after the trigger the opening's digging clip has already played.
		Engine.Step();
		Assert.Equal(1, Count("Sound digging plays"));
		// The credits level gets the HUD from Scene.Hud before its own objects.
		Engine.levels["Credits"] = () => { Scene.Hud(); Credits(); };
		Engine.LoadLevel("Credits");
		var prompt = GameObject.Find("TapToContinue").guiTexture;
		// Each of the two stops waits for the prompt and dismisses it with a tap, which must hide
		// the prompt at once.
		for (var stop = 0; stop < 2; stop++)
		{
			Scene.Until(() => prompt.enabled);
			Scene.Tap("Continue");
			Assert.False(prompt.enabled);
		}
		// Digging with a capital D is the credits object's clip, not the opening's digging; it has
		// played exactly once.
		Assert.Equal(1, Count("Sound Digging plays"));
		// Assert.Single with a value demands exactly one matching entry, so the menu load is asked
		// for once.
		Assert.Single(Engine.log, "LoadLevelAsync Menu");
	}

	// Each intro blocks touches and takes the main camera while it runs, then hands both back the
	// given seconds after the checks made during it.
	static void Intro(float seconds, Action build, Action during = null)
	{
		Scene.Level("Intro", build);
		// One frame lets each intro's start code run before the touch block is checked.
		Engine.Step();
		Assert.True(CameraMatch.miscStopTouches);
		during?.Invoke();
		// Stopping 0.05 s short and then going 0.1 s on brackets the hand-back: for 10 seconds,
		// touches are still blocked at 9.95 s and free by 10.05 s.
		Engine.Run(seconds - 0.05f);
		Assert.True(CameraMatch.miscStopTouches);
		Engine.Run(0.1f);
		Assert.False(CameraMatch.miscStopTouches);
		Assert.True(GameObject.Find("Camera").camera.enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheLevelIntrosBlockTouchesRunTheirTimelineAndHandTheCameraBack()
	{
		Intro(10, () =>
		{
			var car = Scene.Make("CarIntro", Vector3.zero, typeof(Animation), typeof(Camera), typeof(CarScript)).GetComponent<CarScript>();
			// player is the main camera object; the car intro switches its camera off while it
			// runs.
			car.player = GameObject.Find("Camera");
			car.carCam2 = Scene.Make("CarCam2", Vector3.zero, typeof(Camera));
			car.car = Scene.Make("Car", Vector3.zero, typeof(Animation));
			car.dirLight = Scene.Make("Sun", Vector3.zero, typeof(Light));
			car.trunkInterior = Off("TrunkInterior");
			car.carRendering = Scene.Make("CarRendering", Vector3.zero);
			// Only the text after the bar is drawn, as the check once the intro ends shows.
			Scene.Make("ConvoOpening", Vector3.zero, typeof(Conversation)).GetComponent<Conversation>().line1 = "m|Where am I?";
		}, () => Assert.False(GameObject.Find("Camera").camera.enabled));
		// After the intro the car's driving clip keeps playing, the trunk interior is active and
		// the CarIntro object no longer exists.
		Assert.True(GameObject.Find("Car").animation.IsPlaying("CarDrivingOpening"));
		Assert.NotNull(GameObject.Find("TrunkInterior"));
		Assert.Null(GameObject.Find("CarIntro"));
		// The opening conversation is drawn one frame after the hand-back.
		Engine.Step();
		Assert.Contains("Where am I?", GUI.drawn);

		Intro(2, () =>
		{
			var scare = Scene.Make("BatScare", Vector3.zero, typeof(AudioSource), typeof(BatCameraScare)).GetComponent<BatCameraScare>();
			scare.bats = Off("Bats");
			scare.flame = Off("Flame");
			Scene.Make("WoodenDoor", Vector3.zero, typeof(Animation));
		}, () =>
		{
			// These times are read without a reference time: flame at 2.7 s, bats at 4.2 s, bats
			// gone again by 5.53 to 5.56 s.
			Assert.InRange(Scene.Until(() => GameObject.Find("Flame")), 2.7f, 2.72f);
			Assert.InRange(Scene.Until(() => GameObject.Find("Bats")), 4.2f, 4.22f);
			Assert.InRange(Scene.Until(() => !GameObject.Find("Bats")), 5.53f, 5.56f);
		});

		// The forest intro keeps the main camera off for its 4 seconds.
		Intro(4, () => Scene.Make("ForestIntro", Vector3.zero, typeof(OpeningForest)), () => Assert.False(GameObject.Find("Camera").camera.enabled));

		Intro(3, () =>
		{
			// The library intro runs on its own camera, which is on during the intro.
			Scene.Make("LibraryIntro", Vector3.zero, typeof(Camera), typeof(LibraryAwakeScript)).GetComponent<LibraryAwakeScript>().cameraMain = GameObject.Find("Camera");
			Scene.Make("ConvoOpening", Vector3.zero, typeof(Conversation)).GetComponent<Conversation>().line1 = "m|Books.";
		}, () => Assert.True(GameObject.Find("LibraryIntro").camera.enabled));
		Engine.Step();
		Assert.Contains("Books.", GUI.drawn);

		Intro(2.5f, () =>
		{
			Scene.Make("BasementIntro", Vector3.zero, typeof(Camera), typeof(AudioSource), typeof(OpeningCinBasement)).GetComponent<OpeningCinBasement>().door = Scene.Make("CellDoor", Vector3.zero, typeof(Animation));
			Scene.Make("Scythe", Vector3.zero, typeof(Animation), typeof(AudioSource));
		}, () =>
		{
			// Vector3 == in Unity compares within a small tolerance, so this checks the door was
			// placed at this point once the intro started.
			Assert.True(GameObject.Find("CellDoor").transform.position == new Vector3(12.1309f, -0.0047876f, -5.812359f));
			Assert.False(GameObject.Find("Camera").camera.enabled);
			// 3.1 s inside the checks passes the scythe sound while touches are still blocked; the
			// 2.5 s hand-back counts from after these checks.
			Engine.Run(3.1f);
			Assert.True(GameObject.Find("Scythe").audio.isPlaying);
			Assert.True(CameraMatch.miscStopTouches);
			// CloseDoor arrives by message and starts the door's close clip.
			GameObject.Find("BasementIntro").SendMessage("CloseDoor");
			Assert.True(GameObject.Find("CellDoor").animation.IsPlaying("CloseDoorInBasement"));
		});
		// The basement intro object is gone once the intro ends.
		Assert.Null(GameObject.Find("BasementIntro"));
	}

	[Fact]
	public void TheMenuExtrasReportToTheSignedOutAchievementService()
	{
		Scene.Menu();
		// 3.1 s lets the title finish so the buttons exist to be tapped.
		Engine.Run(3.1f);
		Engine.Tap(MenuScene.Button("ButtonAchievements"));
		Engine.Run(0.2f);
		// With no user signed in, the achievements button only logs this line.
		Assert.Contains("Social: no user signed in, achievements not shown", Engine.log);
		// Tapping the egg through the menu camera sets the bat's Flying flag, plays its wing clip
		// and sound, and logs the achievement result.
		Scene.Tap(MenuScene.camera, "Egg");
		Assert.True(GameObject.Find("Bat").GetComponent<Animator>().GetBool("Flying"));
		Assert.True(GameObject.Find("BatWings").animation.isPlaying);
		Assert.True(GameObject.Find("Bat").audio.isPlaying);
		Assert.Contains("BatTouch reported: False", Engine.log);

		Scene.Level("Graveyard", () => Scene.Make("Plaint", Vector3.zero, typeof(Plaint)));
		Engine.Step();
		Engine.levels["Menu"] = MenuScene.Build;
		// The Plaint object built in Graveyard is still found right after the load and is gone
		// after the first frame of the menu.
		Engine.LoadLevel("Menu");
		Assert.NotNull(GameObject.Find("Plaint"));
		Engine.Step();
		Assert.Null(GameObject.Find("Plaint"));
	}

	[Fact]
	public void TheBatsStartApartAndTheBatMessagesDriveItsAnimator()
	{
		Scene.Level("Cave", () =>
		{
			var control = Scene.Make("BatArea", Vector3.zero, typeof(BatAttackControl)).GetComponent<BatAttackControl>();
			control.bat1 = Scene.Make("Bat1", Vector3.zero, typeof(Animation));
			control.bat2 = Scene.Make("Bat2", Vector3.zero, typeof(Animation));
			control.bat3 = Scene.Make("Bat3", Vector3.zero, typeof(Animation));
			Scene.Make("BatSound", Vector3.zero, typeof(AudioSource), typeof(BatEasterEgg)).GetComponent<BatEasterEgg>().bat = Scene.Make("Bat", Vector3.zero, typeof(Animator));
		});
		Engine.Step();
		// The player's collider entering the area starts Bat1 at once; Bat2 follows 0.02 to 0.04 s
		// later, and Bat3 the same gap after Bat2.
		GameObject.Find("BatArea").SendMessage("OnTriggerEnter", GameObject.Find("Player").collider);
		// Bat1 starts inside the message call, so the current time is its start.
		var first = Time.time;
		Assert.True(GameObject.Find("Bat1").animation.isPlaying);
		Assert.False(GameObject.Find("Bat2").animation.isPlaying);
		var second = Scene.Until(() => GameObject.Find("Bat2").animation.isPlaying);
		Assert.InRange(second - first, 0.02f, 0.04f);
		Assert.False(GameObject.Find("Bat3").animation.isPlaying);
		Assert.InRange(Scene.Until(() => GameObject.Find("Bat3").animation.isPlaying) - second, 0.02f, 0.04f);

		var bat = GameObject.Find("Bat").GetComponent<Animator>();
		// BatAttack sets the animator's Flying flag and plays the sound; BatAttackStop clears the
		// flag.
		GameObject.Find("BatSound").SendMessage("BatAttack");
		Assert.True(bat.GetBool("Flying"));
		Assert.True(GameObject.Find("BatSound").audio.isPlaying);
		GameObject.Find("BatSound").SendMessage("BatAttackStop");
		Assert.False(bat.GetBool("Flying"));
	}
}
