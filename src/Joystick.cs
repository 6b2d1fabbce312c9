using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour
{
	[System.NonSerialized] public static bool isThereAFingerOnJoystick;
}
