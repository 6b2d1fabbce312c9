/*
 * Runs a number-wheel puzzle: while the shared static spinWheel flag is true, tapping a wheel
 * plays its sound, turns it a tenth of a revolution and advances its countOfSpins through 0..9.
 * After each tap it checks eight referenced wheels at once, with no coroutine. When each wheel is
 * at its numOfSpinsForWin, it turns the puzzle off, opens the grave and leaves the zoomed view.
 */
using System;
using UnityEngine;

[Serializable]
public class SpinWheel : MonoBehaviour
{
	[NonSerialized]
	public static bool spinWheel;

	private RaycastHit hit;

	public int countOfSpins;

	public int numOfSpinsForWin;

	public GameObject number1;

	public GameObject number2;

	public GameObject number3;

	public GameObject number4;

	public GameObject number5;

	public GameObject number6;

	public GameObject number7;

	public GameObject number8;

	public SpinWheel()
	{
	}

	static SpinWheel()
	{
	}

	public virtual void Update()
	{
		if (spinWheel)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(touches[i].position);
					if (Physics.Raycast(ray, out hit, 5f) && collider.name == hit.collider.name)
					{
						audio.Play();
						// 36 degrees is one of ten positions; the count wraps after 9, e.g. 9
						// becomes 10, which is above 9, so it resets to 0.
						transform.Rotate(36f, 0f, 0f);
						countOfSpins++;
						if (countOfSpins > 9)
						{
							countOfSpins = 0;
						}
						CheckForWin();
					}
				}
			}
		}
	}

	public virtual void CheckForWin()
	{
		// Checks number8 first, then numbers 1 to 7; the first wheel out of position ends the
		// check with no effect, and each referenced object must carry a SpinWheel component.
		if (((SpinWheel)number8.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number8.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else if (((SpinWheel)number1.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number1.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else if (((SpinWheel)number2.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number2.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else if (((SpinWheel)number3.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number3.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else if (((SpinWheel)number4.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number4.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else if (((SpinWheel)number5.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number5.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else if (((SpinWheel)number6.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number6.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else if (((SpinWheel)number7.GetComponent(typeof(SpinWheel))).countOfSpins != ((SpinWheel)number7.GetComponent(typeof(SpinWheel))).numOfSpinsForWin)
		{
		}
		else
		{
			// Cleared first so that further taps are ignored; the GraveSpinner collider is also
			// disabled below so it can no longer be hit.
			SpinWheel.spinWheel = false;
			GameObject gObj = GameObject.Find("GraveSpinner");
			gObj.audio.Play();
			GameObject.Find("GraveTop").animation.Play();
			gObj.collider.enabled = false;
			GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
		}
	}
}
