using UnityEngine;

[System.Serializable]
public class WhichBowl : MonoBehaviour
{
	[System.NonSerialized] public static string bowlName;
	[System.NonSerialized] public static int currentBowl;
	[System.NonSerialized] public static int bowlNumber;
	[System.NonSerialized] public static bool stillAlive;
	[System.NonSerialized] public static bool dontTurnOnColliderForSword;
}
