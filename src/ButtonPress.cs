/*
 * Reads touches on a four-slot keypad. Every button instance raycasts each new touch, and the one
 * whose object name matches the hit collider stores its name in the next slot and spawns a digit
 * marker at that slot's position. The slot counter and the entered names are static, so all
 * buttons share one entry. The fourth press starts CorrectCheck, which either opens the basement
 * door or clears the markers and restarts entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonPress : MonoBehaviour {
	public GameObject insNumber;
	public GameObject pos1;
	public GameObject pos2;
	public GameObject pos3;
	public GameObject pos4;
	public GameObject setActiveOpenedContainer;	
	private RaycastHit hit;
	static public bool buttonsReady;
	/// <summary>
	/// Values 1 to 4 pick the slot the next press fills; the counter reaches 5 after the fourth
	/// press.
	/// </summary>
	static public int positionHolder = 1;
	static public string number1 = "";
	static public string number2 = "";
	static public string number3 = "";
	static public string number4 = "";
	
	public virtual void Start() {
		positionHolder = 1;
	}

	public virtual void Update() {
		if(!buttonsReady) {
			return;
		}
		
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began)
			{
				var ray = Camera.main.ScreenPointToRay(touch.position);
				// Only colliders within 4 units count.
				if(Physics.Raycast(ray, out hit, 4))
				{
					// Every button instance sees the same touch, so this name match leaves only
					// the touched button acting.
					if(hit.collider.name == gameObject.name) {
						GameObject.Find("Group88").audio.Play();
						if(positionHolder==1) {
							number1 = this.name;
							GameObject newNum1 = (GameObject)Instantiate(insNumber, pos1.transform.position, pos1.transform.rotation);
							newNum1.name = "newNum1";
						}
						else if(positionHolder==2) {
							number2 = this.name;
							GameObject newNum2 = (GameObject)Instantiate(insNumber, pos2.transform.position, pos2.transform.rotation);
							newNum2.name = "newNum2";
						}
						else if(positionHolder==3) {
							number3 = this.name;
							GameObject newNum3 = (GameObject)Instantiate(insNumber, pos3.transform.position, pos3.transform.rotation);
							newNum3.name = "newNum3";
						}
						else if(positionHolder==4) {
							number4 = this.name;
							GameObject newNum4 = (GameObject)Instantiate(insNumber, pos4.transform.position, pos4.transform.rotation);
							newNum4.name = "newNum4";
							// StartCoroutine runs CorrectCheck up to its first yield before
							// positionHolder++ below. On a wrong code the counter therefore goes
							// to 5 and returns to 1 only after the one-second wait.
							StartCoroutine(CorrectCheck());
						}
						else {
							// While the counter is 5, further touches end the loop with no effect
							// until it is reset.
							break;
						}
						positionHolder++;
					}
				}
			}
		}
	}
	
	public virtual IEnumerator CorrectCheck() {
		// Each slot must hold the exact name of one particular button, in this order.
		if(number1=="but7" && number2=="but4" && number3=="but2" && number4=="but0") {
			GameObject.Find("CardReaderPuzzle").audio.Play();
			GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
			GameObject door = GameObject.Find("DoorBasement");
			door.animation.Play();
			door.audio.Play();
			((Conversation)GameObject.Find("ConvoGoToWhiteRoom").GetComponent(typeof(Conversation))).startConvo = true;
		} else { 
			GameObject.Find("crScreen").audio.Play();
			Destroy(GameObject.Find("newNum1"),  1);
			Destroy(GameObject.Find("newNum2"),  1);
			Destroy(GameObject.Find("newNum3"),  1);
			Destroy(GameObject.Find("newNum4"),  1);
			number1 = "";
			number2 = "";
			number3 = "";
			number4 = "";
			// Presses stay blocked for this second while the markers are destroyed.
			yield return new WaitForSeconds(1);
			positionHolder = 1;
		}
	}
	
	public virtual void Main() {
	}
}
