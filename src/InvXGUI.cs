using UnityEngine;

// On "iGUIx": while an item is selected, a tap on this X drops the selection and brings the HUD
// back, as using the item does.
[System.Serializable]
public class InvXGUI : MonoBehaviour
{
	[System.NonSerialized] public static bool iGUIxShowing;

	void Update()
	{
		if (!ItemSelect.showItemName || !iGUIxShowing) return;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position))
			{
				ItemSelect.showItemName = false;
				GameObject.Find("Camera").SendMessage("GUIxOff");
				GameObject.Find("Camera").SendMessage("GUIOn");
			}
		}
	}
}
