/*
 * Holds only a static float, rotationMultiplier, shared by class rather than instance.
 */
using UnityEngine;

[System.Serializable]
public class FirstPersonControl : MonoBehaviour
{
	[System.NonSerialized] public static float rotationMultiplier;
}
