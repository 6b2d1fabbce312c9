using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: a clean engine and game state, and taps on what the player sees.
static class Scene
{
	// Loads the title/menu scene with a fresh save folder and the game's shared flags cleared.
	public static void Menu()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		SaveLoad.loaded = false;
		OptionsMenu.optionsAreOn = false;
		LevelSerializer.SavedGames.Clear();
		MenuScene.Load();
	}

	public static void Tap(GameObject cam, string name)
	{
		Engine.Tap(MenuScene.OnScreen(cam, GameObject.Find(name).transform.position));
	}
}
