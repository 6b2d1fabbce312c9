/*
 * Holds only a static flag, rotatingCamera, shared by class rather than instance.
 */
using UnityEngine;

[System.Serializable]
public class TouchLook : MonoBehaviour
{
	[System.NonSerialized] public static bool rotatingCamera;
}
