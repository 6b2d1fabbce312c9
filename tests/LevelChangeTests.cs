/*
 * Checks the routes from one level to the next: the menu's new game and saved game, the papers at
 * the end of the opening, the final talk into the credits, and timed exits. A load shows first as
 * a "LoadLevelAsync" line in Engine.log and is complete when Application.loadedLevelName changes;
 * Engine.levels maps each target name to a builder so the target can be built.
 * LoadingProgress.loadIsStarting, CameraFade alpha and VolumeFadeOut.fadeOutMusic are read to
 * check the screen and music around each load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelChangeTests
{
	[Fact]
	public void NewGameFadesTheScreenAndMusicAndLoadsTheOpening()
	{
		Scene.Menu();
		Engine.levels["Graveyard_Opening"] = Scene.Hud;
		var fade = MenuScene.camera.GetComponent<CameraFade>();
		var music = GameObject.Find("Music").audio;
		// 3.1 s lets the title finish so the Play button exists.
		Engine.Run(3.1f);
		Engine.Tap(MenuScene.Button("ButtonPlay"));
		var asked = Scene.Until(() => Engine.log.Contains("LoadLevelAsync Graveyard_Opening"));
		Assert.True(LoadingProgress.loadIsStarting);
		Engine.Run(1.1f);
		// 1.1 s after the request the screen is fully faded and the music silent.
		Assert.Equal(1, fade.alpha);
		Assert.Equal(0, music.volume);
		Assert.Contains("", GUI.drawn);

		// The loading text appears 4 to 4.1 s after the request, reading Loading 90%, with the
		// fade cleared, the loading camera on and fadeOutMusic reset.
		var shown = Scene.Until(() => MenuScene.loadLevel.guiText.text.Length > 0);
		Assert.InRange(shown - asked, 4, 4.1f);
		Assert.Equal("Loading 90%", MenuScene.loadLevel.guiText.text);
		Assert.Equal(0, fade.alpha);
		Assert.True(GameObject.Find("LoadingCamera").camera.enabled);
		Assert.False(VolumeFadeOut.fadeOutMusic);
		// A tenth of a second more completes the load and clears the loading flag.
		Engine.Run(0.1f);
		Assert.Equal("Graveyard_Opening", Application.loadedLevelName);
		Assert.False(LoadingProgress.loadIsStarting);
	}

	[Fact]
	public void SavedGameRestoresItsLevelWithoutReplayingTheCutscenes()
	{
		Scene.Menu();
		GameObject camera = null;
		// The Graveyard builder holds each cutscene and a level-start conversation, so the test
		// can show that a restore replays none of them.
		Engine.levels["Graveyard"] = () =>
		{
			Scene.Hud();
			camera = GameObject.Find("Camera");
			Scene.Make("CarCam", Vector3.zero, typeof(CarScript)).GetComponent<CarScript>().player = camera;
			Scene.Make("Cannon", Vector3.zero, typeof(CannonFire));
			Scene.Make("Forest", Vector3.zero, typeof(OpeningForest));
			Scene.Make("Basement", Vector3.zero, typeof(OpeningCinBasement));
			Scene.Make("Library", Vector3.zero, typeof(LibraryAwakeScript));
			var convo = Scene.Make("ConvoOpening", Vector3.zero, typeof(Conversation)).GetComponent<Conversation>();
			convo.line1 = "m|Where am I?";
			convo.startLevelConvo = true;
			Scene.Make("CollectableCoin", Vector3.zero);
			Scene.Make("CoinFixer", Vector3.zero, typeof(CoinFixerGraveyard));
			Scene.Make("Officer", Vector3.zero);
			Scene.Make("OfficerControl", Vector3.zero, typeof(OfficerLibrary));
		};
		// A saved entry naming Graveyard makes Play restore that level instead of starting a new
		// game.
		LevelSerializer.SavedGames[""].Add(new SaveEntry { Data = "Graveyard" });
		Engine.Run(3.1f);
		CollectableCoins.coinTotal = 1;
		// Errors from building the menu are dropped so that only the restore is judged.
		Engine.errors.Clear();
		Engine.Tap(MenuScene.Button("ButtonPlay"));
		Scene.Until(() => Application.loadedLevelName == "Graveyard" && !LevelSerializer.IsDeserializing);
		// Five seconds give any intro that would wrongly start the time to show.
		Engine.Run(5);
		Assert.Empty(Engine.errors);
		Assert.True(camera.camera.enabled);
		Assert.False(CameraMatch.miscStopTouches);
		Assert.False(Conversation.theresAConvoOn);
		Assert.DoesNotContain("Where am I?", GUI.drawn);
		Assert.Null(GameObject.Find("CollectableCoin"));
		Assert.Null(GameObject.Find("Officer"));
	}

	[Fact]
	public void TappingTheNewspaperThenTheLetterLoadsTheHouse()
	{
		GameObject newsCam = null, prompt = null;
		Scene.Level("Graveyard_Opening", () =>
		{
			newsCam = Scene.Make("NewsCam", new Vector3(50, 0, 0), typeof(Camera));
			prompt = Scene.Gui("TapToContinue", 0.5f, 0.1f);
			foreach (var name in new[] { "LetterToMain", "Letter", "Newspaper" })
			{
				// The three papers sit 5 units in front of the news camera at x 49, 50 and 51, as
				// its children.
				var paper = Scene.Tappable(name, new Vector3(name == "Letter" ? 51 : name == "Newspaper" ? 49 : 50, 0, 5), typeof(Renderer));
				paper.transform.parent = newsCam.transform;
				paper.AddComponent<DismissPaper>().tapCont = prompt;
			}
			GameObject.Find("Newspaper").GetComponent<DismissPaper>().letter = GameObject.Find("Letter");
			// The letter starts untappable, so tapping the newspaper must reveal it first.
			GameObject.Find("Letter").collider.enabled = false;
		});
		Engine.levels["HouseOpening"] = Scene.Hud;
		Assert.InRange(Scene.Until(() => prompt.guiTexture.enabled), 4, 4.1f);
		Scene.Tap(newsCam, "Newspaper");
		Assert.False(GameObject.Find("Newspaper").renderer.enabled);
		Assert.False(prompt.guiTexture.enabled);
		// Tapping the letter before the prompt returns loads nothing.
		Scene.Tap(newsCam, "Letter");
		Assert.Equal("Graveyard_Opening", Application.loadedLevelName);
		Scene.Until(() => prompt.guiTexture.enabled);
		// Once the prompt is back, a tap on the letter asks for HouseOpening.
		Scene.Tap(newsCam, "Letter");
		Assert.True(LoadingProgress.loadIsStarting);
		Assert.Contains("LoadLevelAsync HouseOpening", Engine.log);
		Scene.Until(() => Application.loadedLevelName == "HouseOpening");
	}

	[Fact]
	public void TheFinalTalkEndsInTheCredits()
	{
		Scene.Level("Ending", () =>
		{
			var talk = Scene.Make("ConvoFinal", Vector3.zero, typeof(Conversation), typeof(af));
			talk.GetComponent<Conversation>().line1 = "m|It is over.";
			talk.GetComponent<Conversation>().line2 = "d|";
			talk.GetComponent<Conversation>().startLevelConvo = true;
		});
		Engine.levels["Credits"] = Scene.Hud;
		Engine.Step();
		// Two frames pass before the first line of the talk is drawn.
		Engine.Step();
		Assert.Contains("It is over.", GUI.drawn);
		var asked = Scene.Until(() => Engine.log.Contains("LoadLevelAsync Credits"));
		// Credits are asked for 29.5 to 29.6 s in, and the screen is fully faded 1.1 s later.
		Assert.InRange(asked, 29.5f, 29.6f);
		Engine.Run(1.1f);
		Assert.Equal(1, GameObject.Find("Camera").GetComponent<CameraFade>().alpha);
		Scene.Until(() => Application.loadedLevelName == "Credits");
	}

	[Fact]
	public void TimedExitsLoadTheirLevels()
	{
		Scene.Level("HouseNight", () =>
		{
			Scene.Make("CamOpening", Vector3.zero, typeof(CameraFade));
			Scene.Make("Intro", Vector3.zero, typeof(AudioSource), typeof(PlayOnFirstUpdate));
		});
		// The house intro's audio starts at 0.5 s and the House load is asked for at 21 s with the
		// music fading.
		Assert.InRange(Scene.Until(() => GameObject.Find("Intro").audio.isPlaying), 0.5f, 0.52f);
		Assert.InRange(Scene.Until(() => Engine.log.Contains("LoadLevelAsync House")), 21, 21.02f);
		Assert.True(VolumeFadeOut.fadeOutMusic);
		Engine.Step();
		Assert.True(GameObject.Find("CamOpening").GetComponent<CameraFade>().alpha > 0);

		GameObject franklin = null;
		Scene.Level("Graveyard", () =>
		{
			franklin = Scene.Make("franklin", Vector3.zero);
			franklin.SetActive(false);
			Scene.Make("ShovelCam", Vector3.zero, typeof(CameraFade), typeof(ShovelAttack)).GetComponent<ShovelAttack>().franklin = franklin;
		});
		// franklin is switched on at 0.5 s, and WhiteRoom4 is asked for at 1.3 s.
		Assert.InRange(Scene.Until(() => franklin.activeSelf), 0.5f, 0.52f);
		Assert.InRange(Scene.Until(() => Engine.log.Contains("LoadLevelAsync WhiteRoom4")), 1.3f, 1.32f);
		Engine.Step();
		Assert.True(GameObject.Find("ShovelCam").GetComponent<CameraFade>().alpha > 0);
		// One frame after the load request the camera fade has begun and the puzzle zoom close
		// button is hidden.
		Assert.False(GameObject.Find("PuzzleZoomGUIx").guiTexture.enabled);
	}
}
