/*
 * Holds only a static flag, flagsMovable, shared by class rather than instance.
 */
using UnityEngine;

[System.Serializable]
public class FlagMover : MonoBehaviour
{
	[System.NonSerialized] public static bool flagsMovable;
}
