/*
 * Closes a zoomed puzzle view when the player taps this object's GUI texture. A tap sends
 * MatchDone to the Camera object, hides the button and re-enables the joysticks. It then uses the
 * name in DoSomethingScript.puzzleZoom to restore that puzzle, by re-enabling its collider,
 * clearing a static flag that lets its pieces move, or both. The static exitingZoom is raised for
 * 0.15 seconds from the tap, and puzzleZoom is cleared afterward.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using System;
using System.Collections;

[Serializable]
public class PuzzleZoomQuit : MonoBehaviour
{
    internal GameObject joysticks;

    /// <summary>
    /// Static, so all instances share it; it is true only during the 0.15-second Delay window after
    /// a tap.
    /// </summary>
    [NonSerialized]
    public static bool exitingZoom;

    public PuzzleZoomQuit()
    {
    }

    static PuzzleZoomQuit()
    {
        exitingZoom = false;
    }

    public virtual void Start()
    {
        joysticks = GameObject.Find("Dual Joysticks");
        // Clears any zoom name left over when this object starts, so an early tap restores no
        // puzzle.
        DoSomethingScript.puzzleZoom = String.Empty;
    }

    public virtual void Update()
    {
        //touch screen
        if (Input.touchCount > 0)
        {
            // Only the first touch is checked.
            Touch tap = Input.touches[0];
            if (tap.phase == TouchPhase.Ended)
            {
                if (gameObject.guiTexture.HitTest(tap.position))
                {
                    // Taps count only while the button is shown; ExitCameraMatchWithIn hides it,
                    // so repeat taps are ignored until it is enabled again.
                    if (gameObject.guiTexture.enabled == true)
                    {
                        exitingZoom = true;
                        // Started first so the flag stays up for 0.15 seconds from this tap and
                        // then drops.
                        StartCoroutine(Delay());
                        ExitCameraMatchWithIn();
                        string zoomName = DoSomethingScript.puzzleZoom;
                        // Unlisted names, including the empty string, skip restoration but still
                        // get the camera exit above.
                        switch (zoomName)
                        {
                            case "Lockpick":
                                LockpickPuzzle.pinsMovable = false;
                                break;
                            case "Skeleton":
                                GameObject.Find("Skeleton").collider.enabled = true;
                                break;
                            case "FlagPuzzle":
                                GameObject.Find("FlagPuzzle").collider.enabled = true;
                                FlagMover.flagsMovable = false;
                                break;
                            case "PuzzlePaper":
                                GameObject.Find("PuzzlePaper").collider.enabled = true;
                                break;
                            case "CardReaderPuzzle":
                                GameObject.Find("CardReaderPuzzle").collider.enabled = true;
                                ButtonPress.buttonsReady = false;
                                break;
                            case "LibraryReferenceBook":
                                GameObject.Find("LibraryReferenceBook").collider.enabled = true;
                                break;
                            case "ElectricBoxPuzzle":
                                RotateCircuit.rotateCircuits = false;
                                GameObject.Find("ElectricBoxPuzzle").collider.enabled = true;
                                break;
                            case "LetterGroupPuzzle":
                                RotatePuzzleLetters.spinLetterWheel = false;
                                GameObject.Find("LetterGroupPuzzle").collider.enabled = true;
                                break;
                            case "GraveSpinner":
                                SpinWheel.spinWheel = false;
                                break;
                            case "WaterBoxPuzzle":
                                GameObject.Find("WaterBoxPuzzle").collider.enabled = true;
                                // Find returns null for a missing or inactive object, so this
                                // check avoids a null dereference on a later pass.
                                if (GameObject.Find("ValvePuzzleGUIs"))
                                {
                                    GameObject.Find("ValvePuzzleGUIs").SetActive(false);
                                }
                                break;
                            case "Ladder_Ani":
                                GameObject.Find("Ladder_Ani").collider.enabled = true;
                                break;
                        }
                        // Cleared so that a later tap with no zoom set runs no puzzle restoration.
                        DoSomethingScript.puzzleZoom = String.Empty;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Performs the same exit as ExitCameraMatchWithIn and also clears puzzleZoom; it restores no
    /// puzzle state and does not set exitingZoom.
    /// </summary>
    public virtual void ExitCameraMatch()
    {
        GameObject.Find("Camera").SendMessage("MatchDone");
        guiTexture.enabled = false;
        joysticks.SetActive(true);
        DoSomethingScript.puzzleZoom = String.Empty;
    }

    public virtual void ExitCameraMatchWithIn()
    {
        GameObject.Find("Camera").SendMessage("MatchDone");
        guiTexture.enabled = false;
        joysticks.SetActive(true);
    }

    public virtual IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.15f);
        exitingZoom = false;
    }

    public virtual void Main()
    {
    }
}
