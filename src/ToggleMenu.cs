/*
 * Holds only the static paused flag; GetItem ignores taps while it is set.
 */
using UnityEngine;

[System.Serializable]
public class ToggleMenu : MonoBehaviour
{
	[System.NonSerialized] public static bool paused;
}
