/*
 * Hands a target pose and timing to the camera's CameraMatch and starts the move after matchDelay.
 * A move is requested by setting focusCamera directly, or by a trigger entry when onTriggerEnter
 * is enabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraMatchData : MonoBehaviour {
	public Transform targetPos;
	public Transform targetLook;
	public float matchDelay;
	public float matchTime;
	private Transform returnPos;
	private GameObject fPCamera;
	public bool focusCamera;
	static public bool cameraBusy;
	public bool onTriggerEnter;
	internal GameObject player;
	public bool cutSceneDisableX;
	static public bool cutScene;
	
	public CameraMatchData() {
		matchTime = 2f;
	}
	
	public virtual void Start() {
		fPCamera = GameObject.Find("Camera");
		player = GameObject.Find("Player");
	}

	public virtual void Update() {
		if(focusCamera) {
			StartCoroutine(DoTheJob());
			// Clearing the flag here starts exactly one job per request.
			focusCamera = false;
		}
	}

	public virtual void OnTriggerEnter() {
		if(!onTriggerEnter) {
			return;
		}
		focusCamera = true;
	}

	public virtual IEnumerator DoTheJob() {
		if(CameraMatch.matchIsOn) {
			yield break;
		}
		if(cutSceneDisableX) {
			// Stops CameraMatch from showing the PuzzleZoomGUIx texture when the move ends.
			cutScene = true;
		}
		// Claimed before the delay, so other requests made during matchDelay are refused.
		CameraMatch.matchIsOn = true;
		player.collider.enabled = false;
		cameraBusy = true;
		CameraMatch cs = (CameraMatch)fPCamera.GetComponent(typeof(CameraMatch));
		cs.targetPos = targetPos;
		cs.targetLook = targetLook;
		cs.matchTime = matchTime;
		yield return new WaitForSeconds(matchDelay);
		fPCamera.SendMessage("Match");
	}

	public virtual void Main() {
	}
}
