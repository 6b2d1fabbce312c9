using UnityEngine;
using System.Collections;

// On the player's camera: a tap on an ActionObject within reach sends it DoSomething, and a tap on
// an object with an ObjectDescription shows its text, timed like the item texts.
[System.Serializable]
public class GetItem : MonoBehaviour
{
	[System.NonSerialized] public static bool showObjectDescription;
	[System.NonSerialized] public static int InvItemDescEnd;
	[System.NonSerialized] public static int GetItemEnd;
	public GUISkin customSkin;
	private RaycastHit hit;
	private string objectText;
	private float screenWidth, screenHeight;
	private float defaultResolutionHeight = 720;
	private float defaultFontSizeBox = 40;

	void Awake()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}

	void Update()
	{
		if (Inventory.inventoryToggled || ItemSelect.showItemName || !InventoryItemDescription.tapComplete
			|| Conversation.theresAConvoOn || CameraMatch.miscStopTouches || ToggleMenu.paused
			|| Joystick.isThereAFingerOnJoystick) return;

		foreach (Touch touch in Input.touches)
		{
			// Objects are in reach within 4 units, as for item use.
			if (touch.phase != TouchPhase.Ended || !Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit, 4))
				continue;
			if (hit.transform.CompareTag("ActionObject"))
				hit.transform.SendMessage("DoSomething");
			ObjectDescription description = (ObjectDescription)hit.collider.GetComponent(typeof(ObjectDescription));
			if (description)
				StartCoroutine(ShowDescription(description.objectSuccess ? description.objectSuccessDescription : description.objectDescription));
		}
	}

	// The text shows for 3 seconds plus 1 second for every 20 characters beyond 30, like the item
	// texts, and the GUI comes back on the same condition.
	IEnumerator ShowDescription(string desc)
	{
		objectText = desc;
		showObjectDescription = true;
		GetItemEnd++;
		SendMessage("GUIOff");
		yield return new WaitForSeconds(3 + Mathf.Max(0, desc.Length / 20f - 1.5f));
		GetItemEnd--;
		if (GetItemEnd == 0)
		{
			showObjectDescription = false;
			if (InvItemDescEnd == 0 && Conversation.theresAConvoOn == false && ItemSelect.showItemName == false
				&& PuzzleQuit.puzzleActive == false && CameraMatch.matchIsOn == false)
				SendMessage("GUIOn");
		}
	}

	void OnGUI()
	{
		if (!showObjectDescription) return;
		GUI.skin = customSkin;
		GUI.skin.box.fontSize = (int)(screenHeight / defaultResolutionHeight * defaultFontSizeBox);
		GUI.Box(new Rect(screenWidth/5, screenHeight * 0.8f, screenWidth-(screenWidth/5)*2, screenHeight/6.5f), objectText);
	}
}
