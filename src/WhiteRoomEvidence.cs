/*
 * Holds only a static evidenceCount, starting at zero, shared by class.
 */
using UnityEngine;

[System.Serializable]
public class WhiteRoomEvidence : MonoBehaviour
{
	[System.NonSerialized] public static int evidenceCount;
}
