/*
 * Holds only a static flag, handleFirstPulled, shared by class rather than instance.
 */
using UnityEngine;

[System.Serializable]
public class Handle : MonoBehaviour
{
	[System.NonSerialized] public static bool handleFirstPulled;
}
