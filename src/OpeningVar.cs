/*
 * A static flag raised by SetVarOn; Opening clears it when it starts.
 */
using UnityEngine;

public class OpeningVar : MonoBehaviour
{
	[System.NonSerialized] public static bool openingStart;
	
	void SetVarOn () { openingStart = true; }
}
