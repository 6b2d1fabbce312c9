/*
 * Offers one or two follow-up questions as touch buttons with drawn labels and starts the chosen
 * sub-conversation. TurnOnQuestions shows the buttons and sets static flags that make Conversation
 * refuse new tap-starts. Update then sends StartConvoSub1 or StartConvoSub2 to this GameObject for
 * the tapped question. When the static convoExit flag is true, Update hides everything, clears the
 * shared flags and lets DelayConvoExitFlag reset convoExit 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ConvoBridge : MonoBehaviour {
	
	public string q1 = string.Empty;
	public bool q1Enabled = true;
	GUITexture q1Texture;
	public string q2 = string.Empty;
	public bool q2Enabled = true;
	GUITexture q2Texture;
	GUITexture guiXConvo;
	internal bool showQuestions;
	public GUISkin mainSkin;
	
	public static bool convoExit;
	
	internal GameObject joysticks;
	
	/// <summary>
	/// Set on a question tap; Conversation refuses tap-starts while it is true. Cleared when the
	/// bridge exits.
	/// </summary>
	public static bool startingASub;
	
	public static bool goBackToBridge;
	
	/// <summary>
	/// Gates Update: touches and the exit flag are handled only after TurnOnQuestions has run.
	/// </summary>
	internal bool bridgeIsActive;
	
	float defaultResolutionHeight = 720;
	float defaultFontSizeTextArea = 40;
	float screenWidth;
	float screenHeight;
	
	void Start () {
		q1Texture = GameObject.Find("iGUIQuestion1").guiTexture;
		q2Texture = GameObject.Find("iGUIQuestion2").guiTexture;
		
		joysticks = GameObject.Find("Dual Joysticks");
		
		guiXConvo = GameObject.Find("iGUIXConvo").guiTexture;
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	void TurnOnQuestions () {
		CameraMatch.miscStopTouches = true;
		
		Conversation.inSubConvo = true;
		showQuestions = true;
		
		guiXConvo.enabled = true;
		
		// With only one question, the second button stays as it was and goBackToBridge isn't set.
		if (q2Enabled) {
			q1Texture.enabled = true;
			q2Texture.enabled = true;
			// This is for delaying the "X" conversation exit button so the command doesn't carry over and actually exit.
			goBackToBridge = true;
		}
		else {
			q1Texture.enabled = true;
		}
		
		bridgeIsActive = true;
	}
	
	void OnGUI () {
		if (showQuestions) {
			GUI.skin = mainSkin;
			
			// At 1080 pixels high the labels use 1080/720*40 = 60.
			GUI.skin.label.fontSize = (int)((screenHeight / defaultResolutionHeight) * defaultFontSizeTextArea);
			
			// Question one sits lower, at 71% of the height; question two sits at 51%.
			GUI.Label(new Rect(screenWidth/30, screenHeight * 0.71f, screenWidth-(screenWidth/30),(screenHeight/6)), q1);
			if (q2Enabled) { GUI.Label(new Rect(screenWidth/30, screenHeight * 0.51f, screenWidth-(screenWidth/30),(screenHeight/6)), q2); }
		}
	}
	
	void Update () {
		
		if (bridgeIsActive) {
		
			if (convoExit) {
				StartCoroutine (DelayConvoExitFlag());
				showQuestions = false;
				q1Texture.enabled = false;
				q2Texture.enabled = false;
				Conversation.inSubConvo = false;
				guiXConvo.enabled = false;
				startingASub = false;
				goBackToBridge = false;
				bridgeIsActive = false;
				CameraMatch.miscStopTouches = false;
			}
			else {
				
				// Only the first touch is read, on the frame it ends.
				if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) {
					
					if (q1Texture.HitTest(Input.GetTouch(0).position) && q1Texture.enabled) {
						
						startingASub = true;
						showQuestions = false;
						
						gameObject.SendMessage ("StartConvoSub1");
						
						q1Texture.enabled = false;
						q2Texture.enabled = false;
						// Clearing inSubConvo lets a Conversation ending afterwards restore the
						// camera GUI and joysticks.
						Conversation.inSubConvo = false;
						
						guiXConvo.enabled = false;
						
						CameraMatch.miscStopTouches = false;
					}
					
					// Both checks run on the same touch, but a hit on question one has already
					// hidden both buttons, so this one can't also fire.
					if (q2Texture.HitTest(Input.GetTouch(0).position) && q2Texture.enabled) {
						
						startingASub = true;
						showQuestions = false;
						
						gameObject.SendMessage ("StartConvoSub2");
						
						q1Texture.enabled = false;
						q2Texture.enabled = false;
						Conversation.inSubConvo = false;
						
						guiXConvo.enabled = false;
						
						CameraMatch.miscStopTouches = false;
					}
				}
			}
		}
	}
	
	// This is to fix the bug where the "X" convo exit button not only exits the conversation sub, but
	// also the conversation bridge both around the same time.
	// This should give the "convoExit" Bool enough time to get set to false.
	IEnumerator DelayConvoExitFlag () {
		yield return new WaitForSeconds (0.2f);
		convoExit = false;
	}
}
