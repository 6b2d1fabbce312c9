using UnityEngine;

[System.Serializable]
public class Inventory : MonoBehaviour
{
	[System.NonSerialized] public static bool inventoryToggled;
}
