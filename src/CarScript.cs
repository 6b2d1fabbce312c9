/*
 * Plays the opening car sequence on a fresh load, about ten seconds long. It runs this script's
 * camera animation, cuts to carCam2, drives the car off, then shows the trunk interior through the
 * player camera. After that it starts the opening conversation and deactivates this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarScript : MonoBehaviour {
	public GameObject carCam2;
	public GameObject player;
	public GameObject car;
	public GameObject dirLight;
	public GameObject trunkInterior;
	public GameObject carRendering;

	public virtual void Start () {
		if(LevelSerializer.IsDeserializing) {
			return;
		}
		player.camera.enabled = false;	
		StartCoroutine(CarOpening());
	}

	public virtual IEnumerator CarOpening() {
		// Touches stay blocked until the player camera is back.
		CameraMatch.miscStopTouches = true;
		this.animation.Play();
		yield return new WaitForSeconds(7);
		carCam2.camera.enabled = true;
		this.camera.enabled = false;
		yield return new WaitForSeconds(2);
		car.animation.Play("CarDrivingOpening");
		yield return new WaitForSeconds(1);
		dirLight.light.enabled = false;
		trunkInterior.SetActive(true);
		carRendering.SetActive(false);
		player.camera.enabled = true;
		carCam2.camera.enabled = false;
		CameraMatch.miscStopTouches = false;
		((Conversation)GameObject.Find("ConvoOpening").GetComponent(typeof(Conversation))).startConvo = true;
		this.gameObject.SetActive(false);
	}

	public virtual void Main() {
	}
}
