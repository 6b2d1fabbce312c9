using UnityEngine;
using System.Collections;

//This script handles the 4 lockpick pins a player has to manipulate to
//unlock the door in the Library.

//There are 4 pins each with 2 positions up-left or up-right.
//When one pin is changed two other pins also change.
//When all the pins point the same way the library door opens.

[System.Serializable]
public class LockpickPuzzle : MonoBehaviour
{
	internal RaycastHit hit;
	public GameObject pin1;
	public GameObject pin2;
	public GameObject pin3;
	public GameObject pin4;
	public bool left = true;
	[System.NonSerialized]
	public static bool pinsMovable;
	private bool delayIsOn;
	private string goName;

	void Start()
	{
		// Every pin carries this script, and only the instance whose own name matches the hit
		// collider reacts to the touch.
		goName = gameObject.transform.name;
	}

	void Update()
	{	
		// This 0.1-second lock stops one tap from flipping the same pins again on the next frames.
		if (pinsMovable == false || delayIsOn == true) return;
		
		foreach(Touch ta in Input.touches)
		if (ta.phase == TouchPhase.Ended) 
		{
			Ray ray = Camera.main.ScreenPointToRay(ta.position);
			if (Physics.Raycast(ray, out hit, 50 ))
			if (hit.collider.name == goName)
			{
				//We hit pin 1. Change it and the pins next to it.
				if (hit.collider.name == "Pin1")
				{
					// Flipping a pin toggles its own flag and plays the matching animation: the
					// plain clip when it was left, the R clip when it was right.
					if (left == true)
					{
						left = false;
						animation.Play("PinFlip1");
					}
					else
					{
						left = true;
						animation.Play("PinFlip1R");
					}
					// The coupling is pin 1 with pins 2 and 3, pin 2 with pins 1 and 4, pin 3 with
					// pins 1 and 4, and pin 4 with pins 2 and 3. Each tap therefore flips three
					// pins, and both the flags and the animations must follow these same pairings.
					if (((LockpickPuzzle)pin2.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin2.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin2.animation.Play("PinFlip2");
					}
					else
					{
						((LockpickPuzzle)pin2.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin2.animation.Play("PinFlip2R");
					}

					if (((LockpickPuzzle)pin3.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin3.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin3.animation.Play("PinFlip3");
					}
					else
					{
						((LockpickPuzzle)pin3.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin3.animation.Play("PinFlip3R");
					}
				}
				//We hit pin 2. Change it and the pins next to it.
				if (hit.collider.name == "Pin2")
				{
					if (left == true)
					{
						left = false;
						animation.Play("PinFlip2");
					}
					else
					{
						left = true;
						animation.Play("PinFlip2R");
					}
					if (((LockpickPuzzle)pin1.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin1.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin1.animation.Play("PinFlip1");
					}
					else
					{
						((LockpickPuzzle)pin1.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin1.animation.Play("PinFlip1R");
					}
					
					if (((LockpickPuzzle)pin4.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin4.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin4.animation.Play("PinFlip4");
					}
					else
					{
						((LockpickPuzzle)pin4.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin4.animation.Play("PinFlip4R");
					}
				}
				//We hit pin 3. Change it and the pins next to it.
				if (hit.collider.name == "Pin3")
				{
					if (left == true)
					{
						left = false;
						animation.Play("PinFlip3");
					}
					else
					{
						left = true;
						animation.Play("PinFlip3R");
					}
					
					if (((LockpickPuzzle)pin1.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin1.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin1.animation.Play("PinFlip1");
					}
					else
					{
						((LockpickPuzzle)pin1.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin1.animation.Play("PinFlip1R");
					}
				
					if (((LockpickPuzzle)pin4.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin4.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin4.animation.Play("PinFlip4");
					}
					else
					{
						((LockpickPuzzle)pin4.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin4.animation.Play("PinFlip4R");
					}
				}			
					//We hit pin 4. Change it and the pins next to it.
				if (hit.collider.name == "Pin4")
				{
					if (left == true)
					{
						left = false;
						animation.Play("PinFlip4");
					}
					else
					{
						left = true;
						animation.Play("PinFlip4R");
					}

					if (((LockpickPuzzle)pin2.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin2.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin2.animation.Play("PinFlip2");
					}
					else
					{
						((LockpickPuzzle)pin2.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin2.animation.Play("PinFlip2R");
					}

					if (((LockpickPuzzle)pin3.GetComponent(typeof(LockpickPuzzle))).left == true)
					{
						((LockpickPuzzle)pin3.GetComponent(typeof(LockpickPuzzle))).left = false;
						pin3.animation.Play("PinFlip3");
					}
					else
					{
						((LockpickPuzzle)pin3.GetComponent(typeof(LockpickPuzzle))).left = true;
						pin3.animation.Play("PinFlip3R");
					}
						
				}
				
				StartCoroutine(DelayTouch());
				// Both coroutines wait 0.1 seconds. Touches on other pins can still fire during
				// this wait, so the win check reads the flags as they stand after it.
				StartCoroutine(CheckForWin());
			}
		}
	}
	
	IEnumerator DelayTouch()
	{
		delayIsOn = true;
		yield return new WaitForSeconds(0.1f);
		delayIsOn = false;
	}
	
	IEnumerator CheckForWin()
	{
		//Check to see if all pins are set to false, meaning we've
		//found the right alignment.
		bool boolCheck = true;
		yield return new WaitForSeconds(0.1f);
		// The puzzle is won only when every pin has left == false, meaning all pins point right.
		if(((LockpickPuzzle)pin1.GetComponent(typeof(LockpickPuzzle))).left == boolCheck) yield break;
		if(((LockpickPuzzle)pin2.GetComponent(typeof(LockpickPuzzle))).left == boolCheck) yield break;
		if(((LockpickPuzzle)pin3.GetComponent(typeof(LockpickPuzzle))).left == boolCheck) yield break;
		if(((LockpickPuzzle)pin4.GetComponent(typeof(LockpickPuzzle))).left == boolCheck) yield break;
		// pinsMovable is static, so setting it here freezes all four pins at once.
		pinsMovable = false;
		
		//All false. We win!
	GameObject.Find("Success2D").audio.Play();
	yield return new WaitForSeconds(1);
	GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
	// The door trigger collider is turned off and a blocker is turned on before the door animation
	// plays.
	GameObject.Find("LibraryDoorPt4").collider.enabled = false;
	GameObject.Find("LibraryDoorBlocker").collider.enabled = true;
	GameObject.Find("LibraryDoor").animation.Play();
	}
}
