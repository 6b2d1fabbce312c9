/*
 * Moves the camera from where it is to a target transform over matchTime seconds and holds it
 * there until MatchDone puts it back. Match records the starting pose, hides the menu and
 * inventory textures and sets matching. Update then eases the position and turns the rotation each
 * frame, and snaps to the target once endTime passes. The static matchIsOn flag marks a match in
 * progress, and the GUI methods switch the overlay textures on and off.
 */
using UnityEngine;

[System.Serializable]
public class CameraMatch : MonoBehaviour {
	internal Transform targetLook;
	internal Transform targetPos;
	internal Vector3 source;
	internal float startTime;
	internal Transform start;
	internal Transform end;
	internal float endTime;
	internal float matchTime;
	internal bool matching;
	/// <summary>
	/// Set while easing, so the first frame after endTime snaps to the target exactly once.
	/// </summary>
	internal bool justMatched;
	internal GameObject player;
	internal Transform cameraStart;
	internal Vector3 cameraStartRot;
	internal Vector3 cameraStartPos;
	internal GameObject joysticks;
	internal GUITexture iMenu;
	internal GUITexture iInv;
	internal GUITexture iGUIx;
	internal GameObject fPCamera;
	static public bool GUIenabled = true;
	static public bool matchIsOn;
	static public bool miscStopTouches;
	
	public virtual void Start() {
		matchIsOn = false;
		iMenu = GameObject.Find("iMenu").guiTexture;
		iInv = GameObject.Find("iGUI").guiTexture;
		iGUIx = GameObject.Find("iGUIx").guiTexture;
		fPCamera = GameObject.Find("Camera");
		joysticks = GameObject.Find("Dual Joysticks");
		endTime = 2;
		player = GameObject.Find("Player");
	}

	public virtual void Update() {
		if(!matching) {
			return;
		}
		
		if(Time.time >= endTime) {
	   		if(justMatched) {
				transform.rotation = targetPos.rotation;
				transform.position = new Vector3(targetPos.position.x, targetPos.position.y, targetPos.position.z);
				Screen.lockCursor = false;
				justMatched = false;
				if(!CameraMatchData.cutScene) {
					GameObject.Find("PuzzleZoomGUIx").guiTexture.enabled = true;
				}
			}
			if(Time.time < endTime) {
				joysticks.SetActive(false);
			} else {
				// Matching ends on this first frame at or past endTime.
				matching = false;
			}
	 	} else {
		 	// amt runs from 0 to 1 across the match. With matchTime 2 and Match called at time 10,
		 	// endTime is 12, and at time 11 amt is 0.5.
		 	float amt = (Time.time - (endTime - matchTime)) / matchTime;
			amt=WaveLike(amt, 9);
			transform.position = Vector3.Lerp(source, new Vector3(targetPos.position.x, targetPos.position.y, targetPos.position.z), amt);
			float dist = Vector3.Distance(targetPos.position, transform.position);
			// Rotation turns faster as the camera nears the target. Beyond 5 units the factor is
			// not positive, and Slerp, which clamps it, leaves the rotation unchanged.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetPos.rotation, Time.deltaTime*(5-dist));
			justMatched = true;
			joysticks.SetActive(false);
	 	}
	}
	
	/// <summary>
	/// Each pass maps t to (1 - cos πt)/2. This keeps 0, 0.5 and 1 fixed and pushes other values
	/// toward the nearer end: 0.25 becomes about 0.146 after one pass. Nine passes give a steep
	/// step near the middle.
	/// </summary>
	static public float WaveLike(float tStep, int iterations) {
		for (int i = 0; i < iterations; i++) {
			tStep = (1-Mathf.Cos(tStep*(Mathf.PI)))/2;
		}
		return tStep;
	}

	public virtual void Match() {
		endTime = (Time.time + matchTime);
		source = transform.position;
		cameraStart = transform;
		// Position and angles are copied as Vector3 values, so MatchDone can restore them after
		// the transform moves.
		cameraStartRot = cameraStart.eulerAngles;
		cameraStartPos = cameraStart.transform.position;
		matchIsOn = true;
		GUIOff();
		matching = true;
	}

	public virtual void MatchDone() {
		transform.position = cameraStartPos;
		transform.eulerAngles = cameraStartRot;
		matchIsOn = false;
		CameraMatchData.cutScene = false;
		// Undoes the collider disabling that CameraMatchData does before a match.
		player.collider.enabled = true;
		GUIOn();
	}

	public virtual void GUIOff() {
		iMenu.enabled = false;
		iInv.enabled = false;
		GUIenabled = false;
	}

	public virtual void GUIOn() {
		iMenu.enabled = true;
		iInv.enabled = true;
		GUIenabled = true;
	}

	public virtual void GUIxOn() {
		iGUIx.enabled = true;
		InvXGUI.iGUIxShowing = true;
	}

	public virtual void GUIxOff() {
		iGUIx.enabled = false;
		InvXGUI.iGUIxShowing = false;
	}

	public virtual void GUIMenuOff() {
		iMenu.enabled = false;
		GUIenabled = false;
	}

	public virtual void GUIInvOn() {
		iInv.enabled = true;
	}

	public virtual void Main() {
	}
}
