using UnityEngine;
using System.Collections;

//This script handles an item we've clicked in the inventory.
//A short tap selects the item, so the next time we touch an object
//in the scene we are going to try and use the item on it.
//A long press (0.7 seconds) shows the item's description instead.

[System.Serializable]
public class ItemSelect : MonoBehaviour
{
	internal Camera cameraPlayer;
	public Camera cameraInventory;
	public GUISkin customSkin;
	private RaycastHit hit;
	private GameObject inventoryScript;
	internal GameObject cameraMatch;
	[System.NonSerialized]
	public static string itemName = string.Empty;
	internal bool longPress;
	private bool flagFirstFrame = true;
	[System.NonSerialized]
	public static bool showItemName;
	
	internal float pTimer;
	private bool startTimer;
	//GUI
	private float screenWidth, screenHeight;
	private float defaultResolutionHeight = 720;
	private float defaultFontSizeBox = 40;
	private string itemDescription;
	private bool showItemLongPress;
	private bool longPressIsOn;
	//Joystick/Scene Setup
	public GUITexture iGUIx;
	
void Awake()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	void Start()
	{
		inventoryScript = GameObject.Find("InventoryCamera");
		cameraMatch = GameObject.Find("Camera");
		cameraPlayer = (Camera)GameObject.Find("Camera").GetComponent(typeof(Camera));
		iGUIx = GameObject.Find("iInvX").guiTexture;
	}

	void Update()
	{
		if (!Inventory.inventoryToggled) { flagFirstFrame = true; return; }
		
		// The frame on which the inventory opens is skipped, so the touch that opened it cannot
		// also select an item.
		if(flagFirstFrame)
		{
			flagFirstFrame = false;
			return;
		}
		//Paused. Don't touch.
		if (ToggleMenu.paused) return;
		//The joystick controls are being touched.
		if (Joystick.isThereAFingerOnJoystick) return;

		if(startTimer)
		{	
			pTimer += Time.deltaTime;
			// Holding for more than 0.7 seconds counts as a long press; the timer restarts on each
			// new touch-began.
			if(pTimer > 0.7f)
			{
				//Do something related to long presses on Inventory Items.
				longPress = true;
				startTimer = false;
			}
		}	
		if(longPress)
		{
			longPress = false;
			longPressIsOn = true;
			// hit comes from the ray cast at touch-began, so the description shown belongs to
			// whatever was under the finger when the press started.
			if(hit.transform && hit.transform.CompareTag("Item"))
			{
				itemDescription = ((InventoryItemDescription)hit.collider.GetComponent(typeof(InventoryItemDescription))).itemDescription;
				StartCoroutine(ItemDescriptionDelay());
				showItemLongPress = true;
			}
		}
	
		//Reading the screen input.
		foreach(Touch ta in Input.touches)
		{
			if(ta.phase == TouchPhase.Began)
			{		
				Ray ray = cameraInventory.ScreenPointToRay(ta.position);
				Physics.Raycast(ray, out hit, 10);
				//Initialize timer for long touches
				pTimer = 0;
				longPress = false;
				startTimer = true;	
			}

				else if(ta.phase == TouchPhase.Ended && longPressIsOn)
				{		
					// A release after a long press only clears the long-press state 0.3 seconds
					// later, so it does not also select the item.
					StartCoroutine(LongPressDelay());
				}
				else if(ta.phase == TouchPhase.Ended && !longPressIsOn)
				{		
					longPress = false;
					startTimer = false;
				 	// This blocks item use in the scene for 0.3 seconds, so the release that
				 	// picked the item is not also taken as a use on an object.
				 	StartCoroutine(InvDelay());
					Ray ray = cameraInventory.ScreenPointToRay(ta.position);
					if(Physics.Raycast(ray, out hit, 10) && hit.transform.CompareTag("Item"))
					{
						itemName = ((InventoryItemDescription)hit.collider.GetComponent(typeof(InventoryItemDescription))).itemName;
						cameraPlayer.enabled = true;
						cameraInventory.enabled = false;	
						StartCoroutine(TurnOffDelay());
						showItemName = true;
						showItemLongPress = false;
						cameraMatch.SendMessage("GUIOff");
						cameraMatch.SendMessage("GUIxOn");
						iGUIx.enabled = false;
					}
				}
		}
		
		//Exiting inventory by tapping new x button.
		if(Input.touchCount > 0)
		{		
			// Only the first touch is checked for the close button.
			Touch ta = Input.touches[0];
			if(ta.phase == TouchPhase.Ended && iGUIx.HitTest(ta.position)
				&& Inventory.inventoryToggled == true && iGUIx.enabled == true
				&& CameraMatch.miscStopTouches == false)
			{
				inventoryScript.SendMessage("ItemDelay");
				cameraPlayer.enabled = true;
				cameraInventory.enabled = false;
				showItemLongPress = false;
				StartCoroutine(TurnOffDelay());
				iGUIx.enabled = false;
			}
		}
		if(Inventory.inventoryToggled == false)
			flagFirstFrame = true;
	}

	IEnumerator LongPressDelay()
	{
		yield return new WaitForSeconds(0.3f);
		longPressIsOn = false;
	}
	
	//Item description disappear after 3 Mississipi delay.
	IEnumerator ItemDescriptionDelay()
	{
		yield return new WaitForSeconds(3);
		showItemLongPress = false;
	}
	
	//Prevent clicks on the inventory if 
	//we're using or dragging items.
	IEnumerator InvDelay()
	{
		InventoryItemDescription.invUseDelay = true;
		yield return new WaitForSeconds(0.3f);
		InventoryItemDescription.invUseDelay = false;
	}
	
	IEnumerator TurnOffDelay()
	{
		//Small wait so that we don't look at the item for a frame raising
		//the mouse cursor reticle need a tenth of a second delay.
		yield return new WaitForSeconds(0.1f);
		// The inventory state flag changes 0.1 seconds after the cameras switch, not on the same
		// frame.
		Inventory.inventoryToggled = false;
	}
	
	//Item Description GUI.
	void OnGUI()
	{
		if (showItemName)
		{
		GUI.skin = customSkin;
		GUI.skin.box.fontSize = (int)(screenHeight / defaultResolutionHeight * defaultFontSizeBox);
		GUI.Box(new Rect(screenWidth/5,screenHeight * 0.8f, screenWidth-(screenWidth/5)*2, screenHeight/6.5f),itemName);
		}
		if (showItemLongPress == true)
		{
			GUI.skin = customSkin;
			GUI.skin.box.fontSize = (int)(screenHeight / defaultResolutionHeight * defaultFontSizeBox);
			GUI.Box(new Rect(screenWidth/50,screenHeight * 0.8f, screenWidth-(screenWidth/50)*2, screenHeight/6.5f),itemDescription);
		}
	}
}
