/*
 * Runs a scripted dialogue of up to twenty inspector-set lines, each written as a speaker code and
 * its text split by a bar. A tap raycast on a StartConvo-tagged collider with this object's name,
 * a Player trigger entry or the level-start flag sets startConvo, and Update then launches the
 * StartConvo coroutine once. That coroutine shows each line through OnGUI and waits for the timer
 * or a skip tap to set nextMsg. At the end it restores the joysticks and camera GUI. Static flags
 * such as theresAConvoOn and inSubConvo are shared across scripts to block new conversations while
 * one runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Conversation : MonoBehaviour
{
	public string line1 = string.Empty;
	public string line2 = string.Empty;
	public string line3 = string.Empty;
	public string line4 = string.Empty;
	public string line5 = string.Empty;
	public string line6 = string.Empty;
	public string line7 = string.Empty;
	public string line8 = string.Empty;
	public string line9 = string.Empty;
	public string line10 = string.Empty;
	public string line11 = string.Empty;
	public string line12 = string.Empty;
	public string line13 = string.Empty;
	public string line14 = string.Empty;
	public string line15 = string.Empty;
	public string line16 = string.Empty;
	public string line17 = string.Empty;
	public string line18 = string.Empty;
	public string line19 = string.Empty;
	public string line20 = string.Empty;
	/// <summary>
	/// Not public, so Unity doesn't serialize it and it stays empty; added last in Start, it ends
	/// the StartConvo loop even when all twenty public lines hold text.
	/// </summary>
	string line21 = string.Empty;
	/// <summary>
	/// Filled in Start in order line1 through line21, so later changes to the lineN fields don't
	/// reach it; StartConvo reads it by index and stops at the first empty entry.
	/// </summary>
	public ArrayList messages = new ArrayList();
	internal bool startConvo;
	/// <summary>
	/// Guards Update so only one StartConvo coroutine runs per instance; reset when the coroutine
	/// finishes.
	/// </summary>
	bool convoStarted = false;
	bool showMessage;
	int i;
	string coolVar;
	string[] partsArray;
	int stringLength;
	float screenWidth;
	float screenHeight;
	string theMessage;
	string whoGUI;
	public GUISkin mainSkin;
	
	GUITexture iSkipDialog;
	
	public bool rotateNPC;
	public bool startLevelConvo;
	public bool destroyObj;
	public bool enableFreeze = true;
	public bool centerCamera = true;
	/// <summary>
	/// Static, so it is one value for all conversations: copied from enableFreeze when a
	/// conversation starts and cleared when it ends.
	/// </summary>
	public static bool freezeDuring;
	internal GameObject cameraMatch;
	/// <summary>
	/// Static and shared by every Conversation: while true, Update refuses tap-starts on all of
	/// them and accepts the skip button.
	/// </summary>
	public static bool theresAConvoOn;
	
	bool startTimer;
	/// <summary>
	/// Seconds the current line has been shown; reset to zero only after the line advances.
	/// </summary>
	internal float pTimer;
	bool firstTime = true;
	/// <summary>
	/// Extra seconds a line stays beyond the base three, derived from its length in StartConvo.
	/// </summary>
	internal float addTime;
	/// <summary>
	/// Set by the timer or the skip tap; StartConvo polls it every frame to move to the next line.
	/// </summary>
	internal bool nextMsg;
	
	GameObject bertrand;
	GameObject madlyn;
	GameObject franklin;
	GameObject todd;
	GameObject marcus;
	GameObject officer;
	GameObject lucy;
	
	string speaker = string.Empty;
	
	RaycastHit hit;
	
	/// <summary>
	/// Reference height for scaling fonts: at 1080 pixels high the label becomes 1080/720*30 = 45
	/// and the box 60.
	/// </summary>
	float defaultResolutionHeight = 720;
	float defaultFontSizeLabel = 30;
	float defaultFontSizeBox = 40;
	
	internal GameObject joysticks;
		
	public static bool inSubConvo;
	
	internal GameObject leftjoystick;
	internal GameObject rightjoystick;
	
	void Start ()
	{	
		if (GameObject.Find("Bertrand")) { bertrand = GameObject.Find("Bertrand"); }
		if (GameObject.Find("Madlyn")) { madlyn = GameObject.Find("Madlyn"); }
		if (GameObject.Find("Franklin")) { franklin = GameObject.Find("Franklin"); }
		if (GameObject.Find("Todd")) { todd = GameObject.Find("Todd"); }
		if (GameObject.Find("Marcus")) { marcus = GameObject.Find("Marcus"); }
		if (GameObject.Find("Officer")) { officer = GameObject.Find("Officer"); }
		if (GameObject.Find("Lucy")) { lucy = GameObject.Find("Lucy"); }
		
		joysticks = GameObject.Find("Dual Joysticks");
		rightjoystick = GameObject.Find("RightJoystick");
		leftjoystick = GameObject.Find("LeftJoystick");
		
		// The scene must hold an object named iSkipDialog with a GUITexture, or dereferencing
		// Find's null result throws here.
		iSkipDialog = GameObject.Find("iSkipDialog").guiTexture;
		
		cameraMatch = GameObject.Find("Camera");
		
		messages.Add(line1);
		messages.Add(line2);
		messages.Add(line3);
		messages.Add(line4);
		messages.Add(line5);
		messages.Add(line6);
		messages.Add(line7);
		messages.Add(line8);
		messages.Add(line9);
		messages.Add(line10);
		messages.Add(line11);
		messages.Add(line12);
		messages.Add(line13);
		messages.Add(line14);
		messages.Add(line15);
		messages.Add(line16);
		messages.Add(line17);
		messages.Add(line18);
		messages.Add(line19);
		messages.Add(line20);
		messages.Add(line21);
		
		// Screen size is read once, so the GUI layout doesn't follow later resolution changes.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	void OnDeserialized ()
	{	
		// Clearing this after a save is loaded stops Update from restarting the level-start
		// conversation.
		startLevelConvo = false;
	}
		
	void Update () {
		
		if (LevelSerializer.IsDeserializing)
		return;
		
		// An open inventory, a shown item name, an unfinished description tap or the pause menu
		// suspends input, timers and starting alike.
		if (Inventory.inventoryToggled || ItemSelect.showItemName || !InventoryItemDescription.tapComplete || ToggleMenu.paused) { return; }
		
		if (Input.touches.Length > 0) {
            foreach (Touch touch in Input.touches) {
				
				// A finished tap can start a conversation only when none is running, no finger is
				// on a joystick and no sub-conversation or bridge choice is underway.
				if (touch.phase == TouchPhase.Ended && !theresAConvoOn && !Joystick.isThereAFingerOnJoystick && !inSubConvo && !ConvoBridge.startingASub && !CameraMatch.miscStopTouches) {
					// Raycasting
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
					// The ray reaches only 2 units, and of all Conversation instances only the one
					// whose GameObject name equals the hit collider's name starts.
					if (Physics.Raycast(ray,out hit,2)) { 
						if (hit.transform.CompareTag("StartConvo")) {
							if (name == hit.collider.name) {
								nextMsg = false;
								startConvo = true;
							}
						}	
					}	
                }
				else if (touch.phase == TouchPhase.Ended && iSkipDialog.HitTest(touch.position) && theresAConvoOn && iSkipDialog.enabled && skipIsAllowed) { 
					// A skip needs a running conversation, a visible button and at least 0.6
					// seconds on the current line, which skipIsAllowed tracks.
					nextMsg = true;
					startTimer = false;
				}
            }
        }
		
		if (startTimer) {
			pTimer += Time.deltaTime;
			// Blocks skips during the first 0.6 seconds of each line.
			if (pTimer >= 0.6f) { skipIsAllowed = true; }
			else { skipIsAllowed = false; }
			// Auto-advance: a 20-character line gets addTime 0 and leaves after 3 seconds; a
			// 60-character line gets 1.8 and leaves after 4.8.
			if (pTimer > 3 + addTime)
			{
				nextMsg = true;
				startTimer = false;
			}
		}
		
		if (centerCam) {
			// While CenterCamera keeps centerCam set for two seconds, the camera's local pitch
			// eases toward 4 degrees; yaw and roll are forced to zero every frame.
			float tempFloat = Mathf.LerpAngle(cameraMatch.transform.localEulerAngles.x, 4, 2*Time.deltaTime);
			cameraMatch.transform.localEulerAngles = new Vector3(tempFloat,0,0);
		}
		
		// firstTime limits the level-start conversation to one run per instance.
		if (startLevelConvo && firstTime)
		{
			startConvo = true;
			firstTime = false;
		}
	
		// convoStarted keeps a startConvo that stays true from launching a second coroutine;
		// StartConvo clears both when it finishes.
		if (convoStarted == false && startConvo == true) {
			StartCoroutine(StartConvo ());
			convoStarted = true;
		}
		
	}
	
	void OnGUI () {
		
		// showMessage is true only while StartConvo waits on a spoken line.
		if (showMessage) {
		
			GUI.skin = mainSkin;
			
			GUI.skin.label.fontSize = (int)((screenHeight / defaultResolutionHeight) * defaultFontSizeLabel);
			GUI.skin.box.fontSize = (int)((screenHeight / defaultResolutionHeight) * defaultFontSizeBox);
		
			// Each speaker code picks a name and label color; for every code except m the matching
			// character is sent StartTalking on each GUI pass and, if rotateNPC is set, turned a
			// step toward the player. An unknown code keeps the previous speaker and color.
			if (whoGUI == "m") {
				speaker = "Myles";
				lblColor = Color.white;
			}
			else if (whoGUI == "b") { 
				bertrand.SendMessage("StartTalking");
				speaker = "Bertrand";
				lblColor = Color.gray;
				if (rotateNPC == true) { RotateTowards(bertrand); }
			}
			else if (whoGUI == "r") {
				madlyn.SendMessage("StartTalking");
				speaker = "Madlyn";
				lblColor = new Color(1f,0.2f,0); // Red
				if (rotateNPC == true) { RotateTowards(madlyn); }
			}
			else if (whoGUI == "f") { 
				franklin.SendMessage("StartTalking");
				speaker = "Franklin"; 
				lblColor = new Color(0.05f,0.6f,1f); // Blue
				if (rotateNPC == true) { RotateTowards(franklin); }
				}
			else if (whoGUI == "t") { 
				todd.SendMessage("StartTalking");
				speaker = "Todd"; 
				lblColor = Color.green;
				if (rotateNPC == true) { RotateTowards(todd); }
				}
			else if (whoGUI == "s") { 
				marcus.SendMessage("StartTalking");
				speaker = "Father Marcus";
				lblColor = new Color(1f,0.55f,0);  // Orange
				if (rotateNPC == true) { RotateTowards(marcus); }
				}
			else if (whoGUI == "o") { 
				officer.SendMessage("StartTalking");
				speaker = "Officer Scriven";
				lblColor = new Color(1,1,0);
				if (rotateNPC == true) { RotateTowards(officer); }
				}
			else if (whoGUI == "l") { 
				lucy.SendMessage("StartTalking"); 
				speaker = "Lucy";
				lblColor = new Color(0.85f,0.6f,0.85f);  // Lavender
				if (rotateNPC == true) { RotateTowards(lucy); }
				}
			
			// The box spans the width minus a 1/50 margin on each side and one sixth of the
			// height, starting 1/15 down; the speaker label sits in the strip above it.
			GUI.Box(new Rect(screenWidth/50, screenHeight/15, screenWidth-(screenWidth/50*2), (screenHeight/6)), theMessage);
			
			GUI.contentColor = lblColor;
			GUI.Label (new Rect(screenWidth/50, screenHeight/60, screenWidth/4,screenHeight/15-screenHeight/60), speaker);
		}
	}
	
	IEnumerator StartConvo () {
		
		nextMsg = false;
		
		theresAConvoOn = true;
		
		// During a cut scene the skip button stays hidden, so lines advance only by timer.
		if (!CameraMatchData.cutScene) { iSkipDialog.enabled = true; }
		
		freezeDuring = enableFreeze;
		
		// Sticks are reset and then hidden only when freezing is on and they are currently active.
		if (enableFreeze == true && joysticks.activeInHierarchy == true) {
			leftjoystick.SendMessage("ResetJoystick");
			rightjoystick.SendMessage("ResetJoystick");
			joysticks.SetActive (false);
		}
		
		cameraMatch.SendMessage ("GUIOff");
		
		if (centerCamera == true) {
			StartCoroutine (CenterCamera());
		}
		
		i = 0;
		coolVar = (string)messages[i];
		
		while (coolVar.Length > 0) {
						
			// Splitting on the bar: "b|Hello" gives whoGUI "b" and theMessage "Hello"; any text
			// after a second bar is dropped, so each entry must be code, bar, text.
			partsArray = coolVar.Split ("|"[0]);

			whoGUI = partsArray [0];
			theMessage = partsArray [1];
			
			// Code d shows nothing: it sends ConvoDoSomething to this GameObject's components and
			// moves on without waiting.
			if (whoGUI == "d") {
				SendMessage("ConvoDoSomething");
			} else {
	
			showMessage = true;
			stringLength = theMessage.Length;
			
			// 40 characters give 40/20 - 1.2 = 0.8 extra seconds; anything under 24 characters
			// clamps to 0.
			addTime = stringLength/20f - 1.2f;
			if (addTime < 0) { addTime = 0; }
			
			startTimer = true;
			
			while (nextMsg == false) {
				yield return null;
			}
			
			// The speaker is told to stop before pTimer and nextMsg reset for the next line.
			StopCharsTalking();
			
			pTimer = 0;
			nextMsg = false; 
			}
		
			i++;
			coolVar = (string)messages[i];
			
		}
		showMessage = false;
		
		nextMsg = false;
		
		// In a cut scene one extra frame passes before the flags are cleared.
		if (CameraMatchData.cutScene) {
			yield return null;
		}
		
		freezeDuring = false;
		// If a bridge has set inSubConvo, the conversation stays marked as running and the camera
		// GUI and joysticks stay off.
		if (inSubConvo == false) {
			theresAConvoOn = false;
			if (!CameraMatchData.cutScene) {
				cameraMatch.SendMessage ("GUIOn");
				if (joysticks) {  joysticks.SetActive (true); }
			}
		}
		iSkipDialog.enabled = false;
		
		if (destroyObj) {
			// The object is moved far away at once and destroyed 0.1 seconds later.
			transform.position = new Vector3(-300,-300,-300);
			Destroy (gameObject, 0.1f);
		}
		
		// Clearing both lets this conversation start again unless it was destroyed.
		startConvo = false;
		convoStarted = false;
		
		yield return null;
	}
	
	void OnTriggerEnter (Collider collision) {
		// Update launches the conversation on its next frame if none is running in this instance.
		if (collision.CompareTag ("Player")) { startConvo = true; }
	}
	
	void StopCharsTalking () {
		// Uses whoGUI from the line just finished; code m and unknown codes send nothing.
		if (whoGUI == "m") {  }
		else if (whoGUI == "b") {  bertrand.SendMessage ("StopTalking"); }
		else if (whoGUI == "r") {  madlyn.SendMessage ("StopTalking"); }
		else if (whoGUI == "f") {  franklin.SendMessage ("StopTalking");}
		else if (whoGUI == "t") {  todd.SendMessage ("StopTalking"); }
		else if (whoGUI == "s") {  marcus.SendMessage ("StopTalking"); }
		else if (whoGUI == "o") {  officer.SendMessage ("StopTalking"); }
		else if (whoGUI == "l") {  lucy.SendMessage ("StopTalking"); }
	}
	
	/// <summary>
	/// The look direction runs from the character to the player; Slerp covers only part of the turn
	/// per call, so repeated calls while the line shows turn the character gradually.
	/// </summary>
	void RotateTowards(GameObject charToLook) {
		Vector3 target = charToLook.transform.position;
		// Only the look target is at height 0; the character itself stays where it stands.
		target.y = 0;
		// Requires a GameObject named Player in the scene.
		Vector3 relativePos = GameObject.Find("Player").transform.position;
		relativePos.y = 0;
		float speed = 1;
		Quaternion rotation = Quaternion.LookRotation(relativePos - target);
		charToLook.transform.rotation = Quaternion.Slerp(charToLook.transform.rotation, rotation, speed * Time.deltaTime);
	}
	
	bool centerCam;
	bool skipIsAllowed;
	
	/// <summary>
	/// Keeps centerCam set for two seconds so Update eases the camera during that window.
	/// </summary>
	IEnumerator CenterCamera () {
		
		centerCam = true;
		
		yield return new WaitForSeconds (2);
		
		centerCam = false;
	}
	
	Color lblColor;
}
