using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour
{
	[System.NonSerialized] public static bool isThereAFingerOnJoystick;

	// Lets go of the finger the joystick holds, before a talk hides the joysticks.
	void ResetJoystick() { isThereAFingerOnJoystick = false; }
}
