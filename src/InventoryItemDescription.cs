using UnityEngine;
using System.Collections;

// Inventory items have this script so we can write custom descriptions for each item.
// The first section describes what to display when the item is used with what object
// in the scene. Sometimes we might want to animate an object so a few options for that
// can be set. There's an additional type of object however. Occasionally we need to use
// a couple of items on one object before something happens. For instance there might be
// a door you access with two items. The last key lets us add an item to the inventory
// when another item is used.

[System.Serializable]
public class InventoryItemDescription : MonoBehaviour
{
	public  string itemName;
	public  string itemDescription;
	public  string useItemSuccessDescription;
	public  string useItemSuccess;
	public  string useItemFailDescription;
	public  bool isAnimated;
	public  GameObject animatedObject;
	public  AnimationClip animationName;
	public  bool specialCode;
	public  string addToInv;
	public  string removeFromInv;
	public  string useItemSpecialFail;
	public  string useItemSpecialFailDescription;
	public  string useItemSpecialFail2;
	public  string useItemSpecialFailDescription2;
	public  string useItemSpecialFail3;
	public  string useItemSpecialFailDescription3;
	private  string itemFailDesc;
	private  RaycastHit hit;
	[System.NonSerialized]
	public static bool invUseDelay = false;
	[System.NonSerialized]
	public static bool tapComplete = true;
	internal string itemUseName;
	private GameObject inventoryScript;
	//Audio
	public AudioClip fxSuccess;
	public AudioClip fxFail;
	public float audioSuccessDelay;
	public float audioFailDelay;
	//GUI
	public GUISkin customSkin;
	internal bool showItemSuccess = false;
	internal bool showItemFail = false;
	internal bool showItemSpecialFail = false;
	private bool endGui = true;
	private int stringLength;
	internal bool usingItem;
	internal GameObject cameraMatch;
	internal Transform player;
	internal Rect rect;
	private float screenWidth, screenHeight;
	private float defaultResolutionHeight = 720;
	private float defaultFontSizeBox = 40;
	internal bool showItemDesc, guiOn;
	[System.NonSerialized]
	public static bool endDescImmediately;
	//Joystick/Scene Setup
	internal GUITexture iGUIx;
	
void Awake()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	void Start()
	{
		inventoryScript = GameObject.Find("InventoryCamera");
		cameraMatch = GameObject.Find("Camera");
		iGUIx = GameObject.Find("iGUIx").guiTexture;
	}

	void Update()
	{	
		//If we're using an item wait a few frames.
		if(invUseDelay) return;
		
		//Don't let player use items in pause mode.
		if (Inventory.inventoryToggled)
		{
			showItemSuccess = false;
			showItemFail = false;
			showItemSpecialFail = false;
		}
		else
		{
		// The object-description check falls through instead of returning, so the hidden text
		// flags are cleared but a tap can still start a use on this same frame.
		if (GetItem.showObjectDescription)
		{
			showItemSuccess = false;
			showItemFail = false;
			showItemSpecialFail = false;
		}
	
		//Only do Code below if we've selected an item.
		if(!ItemSelect.showItemName) return;
		
		if(TouchLook.rotatingCamera) return;
		
		//If the Inventory item selected matches the item we touch then get ready to use the item.
		if(itemName == ItemSelect.itemName)
		foreach(Touch ua in Input.touches)
		if (ua.phase == TouchPhase.Ended && tapComplete && !Joystick.isThereAFingerOnJoystick && !iGUIx.HitTest(ua.position)) 
		{
			//Shoot a ray at the location where we touch.
			Ray ray = Camera.main.ScreenPointToRay(ua.position);
			// The ray only reaches 4 units, so an object farther away than that cannot have an
			// item used on it, even when it is tagged.
			if(Physics.Raycast(ray, out hit, 4 ))
			if (hit.transform.CompareTag("Item") || 
				hit.transform.CompareTag("ItemUse") ||
				hit.transform.CompareTag("ActionObject") ||
				hit.transform.CompareTag("StartConvo"))
			{
				// The tap lock stays false until TapComplete runs 0.2 seconds after the sound
				// plays, so every description component ignores touches until then.
				tapComplete = false;
				cameraMatch.SendMessage("GUIxOff");
				cameraMatch.SendMessage("GUIOn");
				// The result is matched on the GameObject name, so the success and special-fail
				// fields have to equal scene object names exactly.
				itemUseName = hit.transform.name;
				//Using the item after figuring out if it is a success or fail.
				StartCoroutine(UsingItem());
			}
		}
	}
	}

	IEnumerator UsingItem()
	{
		ItemSelect.showItemName = false;
		inventoryScript.SendMessage("ItemDelay");
		
		//Using the item correctly
		if(itemUseName == useItemSuccess)
		{
			showItemSuccess = true;
			if(isAnimated)
				animatedObject.animation.Play(animationName.name);
			if(specialCode)
				hit.transform.SendMessage("DoSomething");
			// An empty addToInv or removeFromInv string means no inventory change; a null one
			// would throw here, so leave them as empty strings.
			if(addToInv.Length>0)
				inventoryScript.SendMessage("AddToInventory",addToInv);
			if(removeFromInv.Length>0)
			{
				inventoryScript.SendMessage("RemoveFromInventory",removeFromInv);
				//Move item away to avoid exiting an object pause if item's trigger collider is still
				//over the object.
				gameObject.transform.position = new Vector3(-300,-300,-300);
			}
			// The text flag is set before this wait, so the description shows at once and the
			// sound comes audioSuccessDelay seconds later.
			yield return new WaitForSeconds(audioSuccessDelay);
			cameraMatch.audio.PlayOneShot(fxSuccess);
		}
		else if (itemUseName == useItemSpecialFail || 
			itemUseName == useItemSpecialFail2 || 		
			itemUseName == useItemSpecialFail3)
		{
			showItemSpecialFail = true;
			yield return new WaitForSeconds(audioFailDelay);
			cameraMatch.audio.PlayOneShot(fxFail);
		}
		//Wrong item completely, regular fail.
		else
		{
			showItemFail = true;
			yield return new WaitForSeconds(audioFailDelay);
			cameraMatch.audio.PlayOneShot(fxFail);
		}
		StartCoroutine(TapComplete());
	}
	
	IEnumerator TapComplete()
	{
		yield return new WaitForSeconds(0.2f);
		tapComplete = true;
	}
	
	//Handle GUI
	void OnGUI()
	{
		if (!showItemSuccess && !showItemFail && !showItemSpecialFail) return;
		
		// A pause clears the text but leaves the shared counter alone; a load or a forced end
		// resets the counter to zero, so EndGUI calls still waiting do not leave it off.
		if ((ToggleMenu.paused == true) || (LoadingProgress.loadIsStarting) || (endDescImmediately == true))
		{
			if (ToggleMenu.paused == false)
			{
				GetItem.InvItemDescEnd = 0;
			}
			showItemSuccess = false;
			showItemFail = false;
			showItemSpecialFail = false;
			endGui = true;
			return;
		}
		
		if (showItemSuccess == true)
		{
			GUI.skin = customSkin;
			// The font scales with the 720-pixel design height: at 1080 pixels tall it is 1080 /
			// 720 * 40 = 60. The skin is shared, so the fail boxes below use whatever size was set
			// last.
			GUI.skin.box.fontSize = (int)(screenHeight / defaultResolutionHeight * defaultFontSizeBox);
			GUI.Box(new Rect(screenWidth/5, screenHeight * 0.8f, screenWidth-(screenWidth/5)*2, screenHeight/6.5f), useItemSuccessDescription);
			// endGui lets only one EndGUI start per display, even though OnGUI runs several times
			// each frame.
			if (endGui == true)
			{
				StartCoroutine(EndGUI(useItemSuccessDescription));
			}
		}
		if (showItemFail == true)
		{
			GUI.skin = customSkin;
			GUI.Box(new Rect(screenWidth/5, screenHeight * 0.8f, screenWidth-(screenWidth/5)*2, screenHeight/6.5f), useItemFailDescription);
			if (endGui == true)
			{
				StartCoroutine(EndGUI(useItemFailDescription));
			}
		}
		if (showItemSpecialFail == true)
		{
			if (itemUseName == useItemSpecialFail)
				itemFailDesc = useItemSpecialFailDescription;
			if (itemUseName == useItemSpecialFail2)
				itemFailDesc = useItemSpecialFailDescription2;
			if (itemUseName == useItemSpecialFail3)
				itemFailDesc = useItemSpecialFailDescription3;
			GUI.skin = customSkin;
			GUI.Box(new Rect(screenWidth/5, screenHeight * 0.8f, screenWidth-(screenWidth/5)*2, screenHeight/6.5f), itemFailDesc);	
		if (endGui == true)
			{
				StartCoroutine(EndGUI(itemFailDesc));
			}
		}
	}

	IEnumerator EndGUI(string desc)
	{
		// InvItemDescEnd is shared by every description component, so overlapping messages keep
		// the GUI hidden until the last one has counted itself out.
		GetItem.InvItemDescEnd++;
		endGui = false;
		stringLength = desc.Length;
		// The display time is 3 seconds plus 1 second for every 20 characters beyond 30. For
		// example, 70 characters gives 3 + (3.5 - 1.5) = 5 seconds, and any string of 30
		// characters or fewer gives 3 seconds.
		float wait = (stringLength / 20f)-1.5f;
		if (wait < 0)
			wait = 0;
		//Shorter strings should clear off quicker.
		yield return new WaitForSeconds(3+wait);
		// During a load the counter is left raised, and OnGUI resets it to zero instead.
		if (LoadingProgress.loadIsStarting)
		{
			yield break;
		}
		GetItem.InvItemDescEnd--;
		if (GetItem.InvItemDescEnd == 0 && GetItem.GetItemEnd == 0 && Conversation.theresAConvoOn == false
			&& ItemSelect.showItemName == false && PuzzleQuit.puzzleActive == false
			&& CameraMatch.matchIsOn == false)
		{
			cameraMatch.SendMessage("GUIOn");
		}
		//Another item may have added themselves to queue, wait until
		//queue empties out before we say we're done.
		if (GetItem.InvItemDescEnd == 0)
		{
			showItemSuccess = false;
			showItemFail = false;
			showItemSpecialFail = false;
			endGui = true;
		}
	}
}
