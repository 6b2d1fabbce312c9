using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// On "InventoryCamera": a tap on the inventory button opens the inventory (ItemSelect closes it).
// The items held, by name, are laid out in front of this camera and last across scene loads.
[System.Serializable]
public class Inventory : MonoBehaviour
{
	[System.NonSerialized] public static bool inventoryToggled;
	[System.NonSerialized] public static List<string> items = new List<string>();
	private GUITexture iInv;
	private GUITexture iInvX;
	private GameObject cameraPlayer;
	private bool itemDelay;

	void Start()
	{
		iInv = GameObject.Find("iGUI").guiTexture;
		iInvX = GameObject.Find("iInvX").guiTexture;
		cameraPlayer = GameObject.Find("Camera");
		PlaceItems();
	}

	void Update()
	{
		if (inventoryToggled || itemDelay || !iInv.enabled) return;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended && iInv.HitTest(touch.position))
			{
				cameraPlayer.camera.enabled = false;
				camera.enabled = true;
				iInvX.enabled = true;
				inventoryToggled = true;
			}
		}
	}

	// Each item's inventory object is named after it, e.g. "Sword_Inv".
	void AddToInventory(string itemName)
	{
		items.Add(itemName);
		PlaceItems();
	}

	void RemoveFromInventory(string itemName)
	{
		items.Remove(itemName);
		GameObject.Find(itemName + "_Inv").transform.position = new Vector3(-300, -300, -300);
		PlaceItems();
	}

	// Four to a row, in the order they were picked up, so a removal closes the gap.
	void PlaceItems()
	{
		for (int i = 0; i < items.Count; i++)
			GameObject.Find(items[i] + "_Inv").transform.position = transform.position + transform.rotation * new Vector3(i % 4 - 1.5f, 1 - i / 4, 4);
	}

	// Keeps the inventory shut for a moment after it closed or an item was used, so the same tap
	// does not open it again.
	IEnumerator ItemDelay()
	{
		itemDelay = true;
		yield return new WaitForSeconds(0.3f);
		itemDelay = false;
	}
}
