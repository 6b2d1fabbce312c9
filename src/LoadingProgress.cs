using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoadingProgress : MonoBehaviour
{
	internal AsyncOperation asyncProgess;
	internal bool loadIsOn;
	internal GameObject loadingCamera;
	internal GameObject mainCamera;
	[System.NonSerialized]
	public static bool loadIsStarting;
	internal int fProgress;
	
	void Awake()
	{
		// Every level has this object, so a new level starts with the load flag cleared.
		loadIsStarting = false;
		loadingCamera = GameObject.Find("LoadingCamera");
		mainCamera = GameObject.Find("Camera");
	}
	
	void Update()
	{	
		if (loadIsOn == true)
		{
			fProgress = (int)(asyncProgess.progress * 100);
			guiText.text = "Loading "+fProgress+"%";
		}
	}

	// The same load, with loadIsStarting set from the request on.
	IEnumerator LoadLevelA(string levelName)
	{
		loadIsStarting = true;
		return LoadLevelMenu(levelName);
	}

	IEnumerator LoadLevelMenu(string levelName)
	{
		asyncProgess = Application.LoadLevelAsync(levelName);
		// The scene loads in the background but is held back from activating for 4 seconds. Unity
		// reports progress as 0.9 while activation is held, so the percentage climbs from there
		// once loading is on.
		asyncProgess.allowSceneActivation = false;
		yield return new WaitForSeconds(4);
		VolumeFadeOut.fadeOutMusic = false;
		asyncProgess.allowSceneActivation = true;
		loadingCamera.camera.enabled = true;
		mainCamera.SendMessage("FadeOver");
		mainCamera.camera.enabled = false;
		// Progress text is only updated from here on, because Update reads asyncProgess only while
		// loadIsOn is true.
		loadIsOn = true;
	}
}
