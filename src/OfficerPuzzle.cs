/*
 * A static evidence counter shared across the game.
 */
using UnityEngine;

public class OfficerPuzzle : MonoBehaviour
{
	[System.NonSerialized] public static int evidenceNumber;
}
