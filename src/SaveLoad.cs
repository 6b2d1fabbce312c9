/*
 * Keeps the look-sensitivity value and newGamePlus in a two-line text file, SavedGame.txt in the
 * persistent data folder, with a float on the first line and an integer on the second. On the
 * first Start of a run it creates the file with defaults if it is missing, then loads it. The
 * static loaded flag keeps later instances from reloading. SaveGame writes the current slider
 * value and shows a notice for two seconds.
 */
using System;
using System.IO;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class SaveLoad : MonoBehaviour
{
	private string filePath;

	private string fileName;

	private string extension;

	private bool saving;

	private bool loading;

	[NonSerialized]
	public static float lookSensitivityPercent;

	[NonSerialized]
	public static int newGamePlus;

	/// <summary>
	/// Static, so it keeps its value across scene loads and limits loading to once per run.
	/// </summary>
	[NonSerialized]
	public static bool loaded;

	internal Slider csScript;

	public SaveLoad()
	{
		{
			fileName = "SavedGame";
			extension = ".txt";
		}
	}

	static SaveLoad()
	{
	}

	public virtual void Start()
	{
		{
			filePath = Application.persistentDataPath;
			if (!loaded)
			{
				// Default file: 0.5 for the slider value and 0 for newGamePlus, so ReadFile always
				// finds two lines.
				if (!File.Exists(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filePath, Path.DirectorySeparatorChar), "SavedGame.txt")))
				{
					StreamWriter writer = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filePath, Path.DirectorySeparatorChar), "SavedGame.txt"));
					writer.WriteLine(0.5f);
					FirstPersonControl.rotationMultiplier = Slider.sliderPercent;
					Slider.initialSliderPercent = Slider.sliderPercent;
					writer.WriteLine(0);
					writer.Flush();
					writer.Close();
				}
				// LoadGame reads the file before its first yield, so the values are set before
				// loaded becomes true.
				StartCoroutine_Auto(LoadGame());
				loaded = true;
			}
			csScript = (Slider)GameObject.Find("Slider").GetComponent("Slider");
		}
	}

	public virtual void OnGUI()
	{
		{
			if (saving)
			{
				// Font size is 5% of the screen height; e.g. 1080 pixels gives 54.
				GUI.skin.label.fontSize = ((int)(0.05f * Screen.height));
				GUI.Label(new Rect(Screen.width * 0.75f, Screen.height * 0.85f, (float)Screen.width, Screen.height * 0.25f), "Saving Options...");
			}
		}
	}

	public virtual void WriteFile(string fileName)
	{
		StreamWriter writer = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filePath, Path.DirectorySeparatorChar), "SavedGame.txt"));
		// The line order must match ReadFile: the slider value first, then newGamePlus.
		writer.WriteLine(Slider.sliderPercent);
		FirstPersonControl.rotationMultiplier = Slider.sliderPercent;
		Slider.initialSliderPercent = Slider.sliderPercent;
		writer.WriteLine(newGamePlus);
		writer.Flush();
		writer.Close();
	}

	public virtual System.Collections.IEnumerator SaveGame()
	{
		{
			saving = true;
			WriteFile(fileName);
			yield return new WaitForSeconds(2f);
			saving = false;
		}
	}

	public virtual void ReadFile(string fileName)
	{
		StreamReader reader = File.OpenText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filePath, Path.DirectorySeparatorChar), "SavedGame.txt"));
		Slider.initialSliderPercent = UnityBuiltins.parseFloat(reader.ReadLine());
		Slider.sliderPercent = Slider.initialSliderPercent;
		FirstPersonControl.rotationMultiplier = Slider.initialSliderPercent;
		newGamePlus = UnityBuiltins.parseInt(reader.ReadLine());
		reader.Close();
	}

	public virtual System.Collections.IEnumerator LoadGame()
	{
		{
			loading = true;
			ReadFile(fileName);
			yield return new WaitForSeconds(2f);
			loading = false;
		}
	}
}
