using UnityEngine;

[System.Serializable]
public class InvXGUI : MonoBehaviour
{
	[System.NonSerialized] public static bool iGUIxShowing;
}
