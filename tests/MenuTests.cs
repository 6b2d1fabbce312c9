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
		Engine.Run(2.9f);
		Assert.Null(GameObject.Find("ButtonPlay"));
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("ButtonPlay"));
		Assert.Null(GameObject.Find("menufucker"));
		Assert.Null(GameObject.Find("TitleFader"));
		Assert.True(GameObject.Find("facebook").animation.isPlaying);
		Assert.Equal(60, Application.targetFrameRate);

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
		Engine.Step(1 / 60f, null, KeyCode.Escape);
		Assert.Equal(2, Engine.log.Count(l => l == "Application.Quit"));
	}

	[Fact]
	public void FirstStartWritesTheDefaultsAndReturnSavesTheSlider()
	{
		Scene.Menu();
		Engine.Step();
		var file = Path.Combine(Application.persistentDataPath, "SavedGame.txt");
		Assert.Equal(new[] { "0.5", "0" }, File.ReadAllLines(file));
		Assert.Equal(0.5f, Slider.initialSliderPercent);
		Assert.Equal(0.5f, FirstPersonControl.rotationMultiplier);

		Engine.Run(3.1f);
		Engine.Tap(MenuScene.Button("ButtonOptions"));
		Engine.Run(0.2f);
		Slider.sliderPercent = 0.8f;
		Scene.Tap(MenuScene.optionsCamera, "Return");
		Assert.Contains("Saving Options...", GUI.drawn);
		Assert.Equal(new[] { "0.8", "0" }, File.ReadAllLines(file));
		Assert.True(MenuScene.camera.camera.enabled);
		Engine.Run(0.2f);
		Assert.False(OptionsMenu.optionsAreOn);
		Engine.Run(2);
		Assert.DoesNotContain("Saving Options...", GUI.drawn);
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
		for (var i = 1; i < 6; i++)
		{
			Scene.Tap(MenuScene.optionsCamera, "DeleteSavedGame");
			Assert.Contains("Tap 'Delete' " + (6 - i) + " more times to delete forever.", GUI.drawn);
		}
		Assert.Single(LevelSerializer.SavedGames);
		Scene.Tap(MenuScene.optionsCamera, "DeleteSavedGame");
		Assert.Empty(LevelSerializer.SavedGames);
		Assert.Contains("Saved Game has been deleted!", GUI.drawn);
		Assert.Equal("", PlayerPrefs.GetString("_Save_Game_Data_"));
	}
}
