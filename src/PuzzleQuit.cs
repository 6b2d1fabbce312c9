using UnityEngine;

public class PuzzleQuit : MonoBehaviour
{
	private string desc; 
    private RaycastHit hit;
	/// <summary>
	/// Static and not serialized, so the state is shared by every instance and not saved.
	/// </summary>
	[System.NonSerialized] public static bool puzzleActive;
}
