/*
 * On a fresh level start, not during deserializing, blocks touches and hides the main camera for
 * four seconds, then restores both and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class OpeningForest : MonoBehaviour
{
	void Start () { StartCoroutine(StartLevel()); }

	IEnumerator StartLevel()
	{
		if(LevelSerializer.IsDeserializing)
			yield break;
		
		CameraMatch.miscStopTouches = true;
		GameObject.Find("Camera").camera.enabled = false;
		yield return new WaitForSeconds (4);
		GameObject.Find("Camera").camera.enabled = true;
		CameraMatch.miscStopTouches = false;
		gameObject.SetActive(false);
	}
}
