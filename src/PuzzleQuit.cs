/*
 * While a puzzle is active, a finished touch on this texture switches from the puzzle camera back
 * to the main one, stops the dust, hides the X and restores the game GUI.
 */
using UnityEngine;

public class PuzzleQuit : MonoBehaviour
{
	private string desc; 
    private RaycastHit hit;
	[System.NonSerialized] public static bool puzzleActive;

	// On "PuzzleGUIx": a tap on this X leaves the close-up that DoSomethingScript opened.
	void Update()
	{
		if (!puzzleActive) return;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position))
			{
				GameObject.Find("PuzzleCamera").camera.enabled = false;
				GameObject.Find("Camera").camera.enabled = true;
				GameObject.Find("Dust Storm").particleEmitter.emit = false;
				guiTexture.enabled = false;
				puzzleActive = false;
				GameObject.Find("Camera").SendMessage("GUIOn");
			}
		}
	}
}
