/*
 * Runs a touch-driven circuit puzzle: while the shared static rotateCircuits flag is true, tapping
 * a circuit piece turns it a quarter turn and advances its countOfSpins, then re-checks three
 * circuit chains. Each chain is a fixed set of referenced pieces whose countOfSpins must all equal
 * their numOfSpinsForWin. The result shows as a light switching between the red and green
 * materials and is stored in static light flags that every instance shares. When all three flags
 * are true, a coroutine ends the puzzle and turns rotation off, so later taps are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateCircuit : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance; while false, Update ignores touches on all circuit pieces.
	/// </summary>
	[NonSerialized]
	public static bool rotateCircuits;

	private RaycastHit hit;

	/// <summary>
	/// Current quarter-turn position, compared with numOfSpinsForWin by the win checks; TrackSpin
	/// keeps it in 0..3, or 0..1 for pieces named Circuit2, Circuit3 or Circuit8.
	/// </summary>
	public int countOfSpins;

	public int numOfSpinsForWin;

	/// <summary>
	/// The win checks read a RotateCircuit component from each referenced piece, so every one of
	/// them must carry one.
	/// </summary>
	public GameObject circuit1;

	public GameObject circuit2;

	public GameObject circuit3;

	public GameObject circuit4;

	public GameObject circuit5;

	public GameObject circuit6;

	public GameObject circuit7;

	public GameObject circuit8;

	public GameObject circuit9;

	public GameObject circuit10;

	public GameObject circuit11;

	public GameObject circuit12;

	public GameObject circuit13;

	public GameObject circuit14;

	public GameObject circuit15;

	public GameObject circuit16;

	public Material waterMatGreen;

	public Material waterMatRed;

	public GameObject light1;

	public GameObject light2;

	public GameObject light3;

	/// <summary>
	/// These flags are static, so whichever piece ran the checks last decides them, and
	/// CheckForWin4 reads all three.
	/// </summary>
	[NonSerialized]
	public static bool light1On;

	[NonSerialized]
	public static bool light2On;

	[NonSerialized]
	public static bool light3On;

	public GameObject winningLight;

	public RotateCircuit()
	{
	}

	static RotateCircuit()
	{
	}

	public virtual void Update()
	{
		if (rotateCircuits)
		{
			Touch[] touches = Input.touches;
			// Every touch that began this frame is handled, so two taps on the same piece in one
			// frame turn it twice.
			for (int i = 0; i < touches.Length; i++)
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(touches[i].position);
					// The hit must be within 10 units, and it counts when the touched collider's
					// name equals this object's collider name; the match is by name, not by
					// object.
					if (Physics.Raycast(ray, out hit, 10f) && collider.name == hit.collider.name)
					{
						// A quarter turn about local x; TrackSpin must follow so that the stored
						// count stays in step with the visible angle.
						transform.Rotate(-90f, 0f, 0f);
						TrackSpin();
						CheckForWin1();
						CheckForWin2();
						CheckForWin3();
						// Runs after the three checks so that it reads the flags they have just
						// set.
						StartCoroutine_Auto(CheckForWin4());
					}
				}
			}
		}
	}

	public virtual void TrackSpin()
	{
		// The count wraps to 0 past its last position, which is 1 for Circuit2, Circuit3 and
		// Circuit8 (two positions) and 3 for all others (four quarter turns); e.g. 3 + 1 = 4 > 3
		// gives 0.
		countOfSpins++;
		if (gameObject.name == "Circuit2" || gameObject.name == "Circuit3" || gameObject.name == "Circuit8")
		{
			if (countOfSpins > 1)
			{
				countOfSpins = 0;
			}
		}
		else if (countOfSpins > 3)
		{
			countOfSpins = 0;
		}
	}

	public virtual void CheckForWin1()
	{
		// The light is set red and false on each call and turns green only if the final else is
		// reached, so a chain broken by this tap goes back to red.
		light1.renderer.material = waterMatRed;
		RotateCircuit.light1On = false;
		// Each empty branch stops at the first piece out of position; light 1 needs circuits 1 to
		// 5 all at their target counts.
		if (((RotateCircuit)circuit1.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit1.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit2.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit2.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit3.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit3.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit4.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit4.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit5.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit5.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else
		{
			light1.renderer.material = waterMatGreen;
			RotateCircuit.light1On = true;
		}
	}

	public virtual void CheckForWin2()
	{
		light2.renderer.material = waterMatRed;
		RotateCircuit.light2On = false;
		// Light 2 needs circuit4 and circuits 6 to 14 all at their target counts.
		if (((RotateCircuit)circuit4.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit4.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit6.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit6.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit7.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit7.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit8.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit8.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit9.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit9.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit10.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit10.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit11.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit11.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit12.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit12.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit13.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit13.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit14.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit14.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else
		{
			light2.renderer.material = waterMatGreen;
			RotateCircuit.light2On = true;
		}
	}

	public virtual void CheckForWin3()
	{
		light3.renderer.material = waterMatRed;
		RotateCircuit.light3On = false;
		// Light 3 needs circuits 4, 8, 11, 12, 15 and 16; circuit4 is in all three chains, and 8,
		// 11 and 12 are in chains 2 and 3.
		if (((RotateCircuit)circuit4.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit4.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit8.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit8.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit11.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit11.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit12.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit12.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit15.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit15.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else if (((RotateCircuit)circuit16.GetComponent(typeof(RotateCircuit))).countOfSpins != ((RotateCircuit)circuit16.GetComponent(typeof(RotateCircuit))).numOfSpinsForWin)
		{
		}
		else
		{
			light3.renderer.material = waterMatGreen;
			RotateCircuit.light3On = true;
		}
	}

	public virtual System.Collections.IEnumerator CheckForWin4()
	{
		// Does nothing unless all three lights are on.
		if (RotateCircuit.light1On && RotateCircuit.light2On && RotateCircuit.light3On)
		{
			// Cleared first, so no piece reacts to further taps during or after the win sequence.
			RotateCircuit.rotateCircuits = false;
			GameObject.Find("ElectricBoxDecoration").collider.enabled = true;
			GameObject.Find("ElectricBoxPuzzle").audio.Play();
			winningLight.SetActive(true);
			GameObject.Find("DarkBlocker").SetActive(false);
			// The scene changes above happen at once; only leaving the zoomed view waits 1.5
			// seconds.
			yield return new WaitForSeconds(1.5f);
			GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
		}
	}
}
