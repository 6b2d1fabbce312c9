/*
 * Covers the title menu and its options: the timed appearance of the buttons, quitting by button
 * or Escape, the look sensitivity slider and its save file, and deleting the saved game.
 * Scene.Menu builds the menu level; buttons are tapped at the screen points MenuScene.Button
 * gives, and options objects through MenuScene.optionsCamera. The slider value is the first line
 * of SavedGame.txt in Application.persistentDataPath and is read back on the next start into
 * Slider and FirstPersonControl.rotationMultiplier.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TitleShowsTheButtonsAfterThreeSecondsAndOptionsTurnsTheMenuOff()
	{
		Scene.Menu();
		// The buttons are absent at 2.9 s and present by 3.1 s.
		Engine.Run(2.9f);
		Assert.Null(GameObject.Find("ButtonPlay"));
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("ButtonPlay"));
		Assert.Null(GameObject.Find("menufucker"));
		Assert.Null(GameObject.Find("TitleFader"));
		Assert.True(GameObject.Find("facebook").animation.isPlaying);
		Assert.Equal(60, Application.targetFrameRate);

		// Options hides the menu camera; with options on, the Exit button no longer quits.
		Engine.Tap(MenuScene.Button("ButtonOptions"));
		Engine.Run(0.2f);
		Assert.True(OptionsMenu.optionsAreOn);
		Assert.False(MenuScene.camera.camera.enabled);
		Assert.False(GameObject.Find("OptionsBlock").collider.enabled);
		Engine.Tap(MenuScene.Button("ButtonExit"));
		Engine.Run(0.2f);
		Assert.DoesNotContain("Application.Quit", Engine.log);
	}

	[Fact]
	public void ExitAndEscapeQuit()
	{
		Scene.Menu();
		Engine.Run(3.1f);
		Engine.Tap(MenuScene.Button("ButtonExit"));
		Engine.Run(0.2f);
		Assert.Single(Engine.log, "Application.Quit");
		// Escape quits as well, bringing the count of quits to two.
		Engine.Step(1 / 60f, null, KeyCode.Escape);
		Assert.Equal(2, Engine.log.Count(l => l == "Application.Quit"));
	}

	[Fact]
	public void FirstStartWritesTheDefaultsAndReturnSavesWhereTheSliderWasDragged()
	{
		Scene.Menu();
		Engine.Step();
		var file = Path.Combine(Application.persistentDataPath, "SavedGame.txt");
		// The first start writes 0.5 and 0 and takes 0.5 as both the slider value and the rotation
		// multiplier.
		Assert.Equal(new[] { "0.5", "0" }, File.ReadAllLines(file));
		Assert.Equal(0.5f, Slider.initialSliderPercent);
		Assert.Equal(0.5f, FirstPersonControl.rotationMultiplier);

		Engine.Run(3.1f);
		Engine.Tap(MenuScene.Button("ButtonOptions"));
		Engine.Run(0.2f);
		// Where a point along the slider's front shows on the options screen: 0 its left end, 1 its right.
		var box = GameObject.Find("Slider").collider.bounds;
		Vector2 Along(float part) { return MenuScene.OnScreen(MenuScene.optionsCamera, new Vector3(box.min.x + box.size.x * part, box.center.y, box.min.z)); }
		// A touch beginning at a quarter of the slider sets 0.25; dragging to three quarters sets
		// 0.75.
		Engine.Step(1 / 60f, new[] { new Touch { phase = TouchPhase.Began, position = Along(0.25f) } });
		Assert.InRange(Slider.sliderPercent, 0.249f, 0.251f);
		Engine.Step(1 / 60f, new[] { new Touch { phase = TouchPhase.Moved, position = Along(0.75f) } });
		Engine.Step(1 / 60f, new[] { new Touch { phase = TouchPhase.Ended, position = Along(0.75f) } });
		// 1.2 lies past the right end, and the value stays at 0.75, so a tap off the slider leaves
		// it alone.
		Engine.Tap(Along(1.2f));
		Assert.InRange(Slider.sliderPercent, 0.749f, 0.751f);
		// Return writes the file, shows the saving message and brings the menu camera back; the
		// message is gone two seconds later.
		Scene.Tap(MenuScene.optionsCamera, "Return");
		Assert.Contains("Saving Options...", GUI.drawn);
		Assert.InRange(float.Parse(File.ReadAllLines(file)[0]), 0.749f, 0.751f);
		Assert.Equal(Slider.sliderPercent, FirstPersonControl.rotationMultiplier);
		Assert.True(MenuScene.camera.camera.enabled);
		Engine.Run(0.2f);
		Assert.False(OptionsMenu.optionsAreOn);
		Engine.Run(2);
		Assert.DoesNotContain("Saving Options...", GUI.drawn);

		var saved = Slider.sliderPercent;
		var folder = Application.persistentDataPath;
		Scene.Menu();
		// Restoring the folder after Scene.Menu makes the second start read the file written
		// above.
		Application.persistentDataPath = folder;
		Engine.Step();
		Assert.Equal(saved, Slider.sliderPercent);
		Assert.Equal(saved, FirstPersonControl.rotationMultiplier);
	}

	[Fact]
	public void DeleteSavedGameTakesSixTaps()
	{
		Scene.Menu();
		LevelSerializer.SavedGames[""].Add(new SaveEntry { Data = "Graveyard" });
		LevelSerializer.SaveDataToPlayerPrefs();
		Engine.Run(3.1f);
		Engine.Tap(MenuScene.Button("ButtonOptions"));
		Engine.Run(0.2f);
		// Each of the first five taps counts down: the first says 5 more, the fifth says 1 more,
		// and the saved game is still there.
		for (var i = 1; i < 6; i++)
		{
			Scene.Tap(MenuScene.optionsCamera, "DeleteSavedGame");
			Assert.Contains("Tap 'Delete' " + (6 - i) + " more times to delete forever.", GUI.drawn);
		}
		Assert.Single(LevelSerializer.SavedGames);
		// The sixth tap deletes the entry and clears the stored save data.
		Scene.Tap(MenuScene.optionsCamera, "DeleteSavedGame");
		Assert.Empty(LevelSerializer.SavedGames);
		Assert.Contains("Saved Game has been deleted!", GUI.drawn);
		Assert.Equal("", PlayerPrefs.GetString("_Save_Game_Data_"));
	}
}
