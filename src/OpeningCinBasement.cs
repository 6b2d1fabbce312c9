/*
 * Plays the basement cut scene unless a save is being restored. StartScythe locks touches, puts
 * the door in a fixed pose and swaps to this object's camera. It then animates the scythe after
 * two seconds and sounds it one second later. CloseDoor closes the door, hides the scythe, gives
 * the view and touches back and deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class OpeningCinBasement : MonoBehaviour
{
	public GameObject door;
	
	void Start () { StartCoroutine(StartScythe()); }
	
	IEnumerator StartScythe()
	{
		if(LevelSerializer.IsDeserializing)
			yield break;
		
		CameraMatch.miscStopTouches = true;
		// Each line sets one axis and keeps the others, so the door ends at a fixed position and
		// yaw.
		door.transform.position = new Vector3(12.1309f, door.transform.position.y, door.transform.position.z);
		door.transform.position = new Vector3(door.transform.position.x, -0.0047876f, door.transform.position.z);
		door.transform.position = new Vector3(door.transform.position.x, door.transform.position.y, -5.812359f);
		door.transform.eulerAngles = new Vector3(door.transform.eulerAngles.x, 67.78337f, door.transform.eulerAngles.z);
		
		gameObject.camera.enabled = true;
		GameObject.Find("Camera").camera.enabled = false;
		yield return new WaitForSeconds(2);
		 GameObject scy = GameObject.Find("Scythe");
		scy.animation.Play();
		yield return new WaitForSeconds(1);
		scy.audio.Play();
	}

	IEnumerator CloseDoor()
	{
		door.animation.Play("CloseDoorInBasement");
		yield return new WaitForSeconds(0.8f);
		audio.Play();
		yield return new WaitForSeconds(0.7f);
		GameObject.Find("Scythe").SetActive(false);
		yield return new WaitForSeconds(1f);
		GameObject.Find("Camera").camera.enabled = true;
		gameObject.camera.enabled = false;
		CameraMatch.miscStopTouches = false;
		gameObject.SetActive(false);
	}

}
