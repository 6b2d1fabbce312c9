/*
 * Runs a letter-wheel puzzle: while the shared static spinLetterWheel flag is true, tapping a
 * wheel turns it a quarter turn, plays its sound and advances its countOfSpins. Up to two linked
 * wheels are carried along, in both angle and count. After each tap a coroutine checks all 21
 * referenced wheels. If every countOfSpins equals its numOfSpinsForWin, the puzzle is switched off
 * and the tomb scene is opened.
 */
using System;
using UnityEngine;

[Serializable]
public class RotatePuzzleLetters : MonoBehaviour
{
	/// <summary>
	/// Shared by every wheel; while false, Update ignores touches.
	/// </summary>
	[NonSerialized]
	public static bool spinLetterWheel;

	private RaycastHit hit;

	/// <summary>
	/// Optional wheels that turn along with this one; either may be left unassigned.
	/// </summary>
	public GameObject rotateWithMe1;

	public GameObject rotateWithMe2;

	/// <summary>
	/// Quarter-turn position in 0..3, which CheckForWin compares with numOfSpinsForWin.
	/// </summary>
	public int countOfSpins;

	public int numOfSpinsForWin;

	/// <summary>
	/// The 21 wheels the win check reads; each must carry a RotatePuzzleLetters component.
	/// </summary>
	public GameObject letter1;

	public GameObject letter2;

	public GameObject letter3;

	public GameObject letter4;

	public GameObject letter5;

	public GameObject letter6;

	public GameObject letter7;

	public GameObject letter8;

	public GameObject letter9;

	public GameObject letter10;

	public GameObject letter11;

	public GameObject letter12;

	public GameObject letter13;

	public GameObject letter14;

	public GameObject letter15;

	public GameObject letter16;

	public GameObject letter17;

	public GameObject letter18;

	public GameObject letter19;

	public GameObject letter20;

	public GameObject letter21;

	/// <summary>
	/// Activated at the very end of a win, after the closed CircleTomb object is hidden.
	/// </summary>
	public GameObject circleTombOpened;

	public RotatePuzzleLetters()
	{
	}

	static RotatePuzzleLetters()
	{
	}

	public virtual void Update()
	{
		if (spinLetterWheel)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(touches[i].position);
					// The hit must be within 5 units, on a collider whose name equals this
					// object's collider name.
					if (Physics.Raycast(ray, out hit, 5f) && collider.name == hit.collider.name)
					{
						transform.Rotate(90f, 0f, 0f);
						// The bool cast is Unity's object check, which is false when nothing is
						// assigned, so unlinked slots are skipped.
						if ((bool)rotateWithMe1)
						{
							rotateWithMe1.transform.Rotate(90f, 0f, 0f);
						}
						if ((bool)rotateWithMe2)
						{
							rotateWithMe2.transform.Rotate(90f, 0f, 0f);
						}
						// Plays this object's AudioSource, so each wheel needs one.
						audio.Play();
						TrackSpin();
						// The check runs as a coroutine because a win waits one second before
						// leaving the zoomed view.
						StartCoroutine_Auto(CheckForWin());
					}
				}
			}
		}
	}

	public virtual void TrackSpin()
	{
		// Wraps after four quarter turns: 3 becomes 4, which is above 3, so it resets to 0.
		countOfSpins++;
		if (countOfSpins > 3)
		{
			countOfSpins = 0;
		}
		// Linked wheels get their counts advanced here directly rather than through their own
		// TrackSpin, so their own links are not followed; linking is one step deep, matching the
		// rotations done in Update.
		if ((bool)rotateWithMe1)
		{
			((RotatePuzzleLetters)rotateWithMe1.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins = ((RotatePuzzleLetters)rotateWithMe1.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins + 1;
			if (((RotatePuzzleLetters)rotateWithMe1.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins > 3)
			{
				((RotatePuzzleLetters)rotateWithMe1.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins = 0;
			}
		}
		if ((bool)rotateWithMe2)
		{
			((RotatePuzzleLetters)rotateWithMe2.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins = ((RotatePuzzleLetters)rotateWithMe2.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins + 1;
			if (((RotatePuzzleLetters)rotateWithMe2.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins > 3)
			{
				((RotatePuzzleLetters)rotateWithMe2.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins = 0;
			}
		}
	}

	public virtual System.Collections.IEnumerator CheckForWin()
	{
		// The first wheel out of position ends the check with no effect; letter21 is tested before
		// letters 1 to 20, and all 21 must match.
		if (((RotatePuzzleLetters)letter21.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter21.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter1.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter1.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter2.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter2.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter3.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter3.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter4.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter4.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter5.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter5.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter6.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter6.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter7.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter7.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter8.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter8.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter9.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter9.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter10.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter10.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter11.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter11.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter12.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter12.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter13.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter13.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter14.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter14.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter15.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter15.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter16.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter16.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter17.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter17.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter18.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter18.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter19.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter19.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		if (((RotatePuzzleLetters)letter20.GetComponent(typeof(RotatePuzzleLetters))).countOfSpins != ((RotatePuzzleLetters)letter20.GetComponent(typeof(RotatePuzzleLetters))).numOfSpinsForWin)
		{
			yield break;
		}
		// Cleared before the wait, so taps during the win sequence are ignored.
		RotatePuzzleLetters.spinLetterWheel = false;
		GameObject gPuzz = GameObject.Find("LetterGroupPuzzle");
		// Disables the puzzle group's collider so that it can no longer be hit.
		gPuzz.collider.enabled = false;
		gPuzz.audio.Play();
		// After one second the code leaves the zoomed view, plays the tombstone animation and
		// swaps CircleTomb for circleTombOpened.
		yield return new WaitForSeconds(1f);
		GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
		GameObject.Find("Tombstone_WithPuzzle").animation.Play();
		// GameObject.Find returns only active objects, so CircleTomb must still be active when
		// this runs.
		GameObject.Find("CircleTomb").SetActive(false);
		circleTombOpened.SetActive(true);
	}
}
