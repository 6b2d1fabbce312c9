/*
 * Two public per-instance bools, one for each talk in the house.
 */
using UnityEngine;

[System.Serializable]
public class TwoConvosHouse : MonoBehaviour
{
	public bool convoOfficer;
	public bool convoLucy;
}
