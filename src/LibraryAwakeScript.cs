/*
 * Shows a three-second opening shot through this object's camera with touches blocked, then
 * restores the main camera, starts the opening conversation and deactivates itself, unless a level
 * is being deserialized.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LibraryAwakeScript : MonoBehaviour
{
	public GameObject cameraMain;
	
	void Start()
	{
		StartCoroutine(EndCameraAni());
	}
	
	IEnumerator EndCameraAni()
	{
		//If we're loading
		if (LevelSerializer.IsDeserializing)
		{
			yield break;
		}
		CameraMatch.miscStopTouches = true;
		cameraMain.camera.enabled = false;
		camera.enabled = true;
		yield return new WaitForSeconds (3);
		cameraMain.camera.enabled = true;
		CameraMatch.miscStopTouches = false;
		GameObject h;
		h = GameObject.Find("ConvoOpening");
		Conversation myConvo = (Conversation) h.GetComponent(typeof(Conversation));
		myConvo.startConvo = true;
		// Deactivating the object also stops its camera from rendering.
		gameObject.SetActive(false);
	}
}
