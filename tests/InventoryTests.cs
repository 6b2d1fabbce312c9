/*
 * Exercises tapping scene objects, object descriptions, collectable coins and the inventory
 * through the simulated engine. Tappable objects are made with Scene.Tappable and tagged,
 * inventory items are made with Scene.Item, enter through the AddToInventory message to
 * InventoryCamera, and are picked with Scene.Select. Static fields such as CloseDoor.doorOpen,
 * CameraMatch.miscStopTouches, GetItem.showObjectDescription, ItemSelect.itemName and
 * Inventory.items are set or read directly to steer and check the game. Inventory slots follow the
 * order items were added: the first sits at x 198.5 and the next one unit further, at 199.5,
 * whatever order the level builds them in.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
	/// <summary>
	/// Looked up on each use, so it always resolves to the inventory camera of the level loaded at
	/// that moment.
	/// </summary>
	static GameObject Inv { get { return GameObject.Find("InventoryCamera"); } }

	static GameObject Action(string name, Vector3 at, params System.Type[] components)
	{
		var go = Scene.Tappable(name, at, components);
		go.tag = "ActionObject";
		return go;
	}

	/// <summary>
	/// Unlike the cutscene tests' Off, this one stays at the origin and takes no components.
	/// </summary>
	static GameObject Off(string name)
	{
		var go = Scene.Make(name, Vector3.zero);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void TappingTheLeverOpensTheDoorAndADescriptionShowsForAWhile()
	{
		Scene.Level("Mausoleum", () =>
		{
			Action("Lever", new Vector3(0, 0, 3), typeof(Animation), typeof(DoSomethingScript)).GetComponent<DoSomethingScript>().setActiveRec = Off("DoorLight");
			Scene.Make("Door", new Vector3(0, 0, 20), typeof(Animation));
			Scene.Tappable("Statue", new Vector3(2, 0, 3), typeof(ObjectDescription)).GetComponent<ObjectDescription>().objectDescription = "A weeping angel.";
			Scene.Tappable("FarStatue", new Vector3(-2, 0, 6), typeof(ObjectDescription)).GetComponent<ObjectDescription>().objectDescription = "Too far.";
		});
		Engine.Step();
		// doorOpen is static, so it is cleared before the tap that must set it.
		CloseDoor.doorOpen = false;
		Scene.Tap("Lever");
		Assert.True(GameObject.Find("Lever").animation.isPlaying);
		// Within 0.4 s of the lever the door's clip plays and DoorLight has been switched on.
		Engine.Run(0.4f);
		Assert.True(GameObject.Find("Door").animation.isPlaying);
		Assert.NotNull(GameObject.Find("DoorLight"));
		Assert.True(CloseDoor.doorOpen);

		// While touches are blocked, tapping the statue shows no description.
		CameraMatch.miscStopTouches = true;
		Scene.Tap("Statue");
		Assert.False(GetItem.showObjectDescription);
		CameraMatch.miscStopTouches = false;
		// The far statue lies 6 units away against the near one's 3 and shows nothing.
		Scene.Tap("FarStatue");
		Assert.False(GetItem.showObjectDescription);
		Scene.Tap("Statue");
		var shown = Time.time;
		Assert.Contains("A weeping angel.", GUI.drawn);
		// While a description shows, GetItemEnd reads 1 and the iMenu button is hidden.
		Assert.Equal(1, GetItem.GetItemEnd);
		Assert.False(GameObject.Find("iMenu").guiTexture.enabled);
		// Setting the success fields while the first text is up makes the next tap show the
		// success text.
		GameObject.Find("Statue").GetComponent<ObjectDescription>().objectSuccess = true;
		GameObject.Find("Statue").GetComponent<ObjectDescription>().objectSuccessDescription = "The angel smiles.";
		// The description lasts about 3 s, then iMenu comes back.
		Assert.InRange(Scene.Until(() => !GetItem.showObjectDescription) - shown, 3, 3.05f);
		Assert.DoesNotContain("A weeping angel.", GUI.drawn);
		Assert.True(GameObject.Find("iMenu").guiTexture.enabled);
		Scene.Tap("Statue");
		Assert.Contains("The angel smiles.", GUI.drawn);
	}

	[Fact]
	public void PickingUpACoinRaisesTheCountOnTheIconOfEachLevel()
	{
		Scene.Level("Graveyard", () =>
		{
			foreach (var x in new[] { -1, 1 })
			{
				// Both coins share one name, so the second is later tapped by its screen position.
				var coin = Action("CollectableCoin", new Vector3(x, 0, 3), typeof(AudioSource), typeof(Conversation), typeof(DoSomethingScript));
				coin.GetComponent<Conversation>().line1 = "m|A coin!";
				coin.GetComponent<DoSomethingScript>().fxSound = new AudioClip { name = "Chime" };
			}
			Scene.Make("CollectableCoinIcon", Vector3.zero, typeof(GUIText), typeof(CollectableCoins));
		});
		Engine.Step();
		Scene.Tap("CollectableCoin");
		Assert.Equal(1, CollectableCoins.coinTotal);
		Assert.Equal("1", GameObject.Find("CollectableCoinIcon").guiText.text);
		// The pickup sound is logged with the clip's name.
		Assert.Contains("Sound CollectableCoin plays once Chime", Engine.log);
		Engine.Step();
		Assert.Contains("A coin!", GUI.drawn);
		// Waits for the coin's conversation to end before tapping the second coin.
		Scene.Until(() => !Conversation.theresAConvoOn);
		Engine.Tap(MenuScene.OnScreen(GameObject.Find("Camera"), new Vector3(1, 0, 3)));
		Assert.Equal("2", GameObject.Find("CollectableCoinIcon").guiText.text);

		// The Crypt icon shows 2 right after loading: the total carries over between levels.
		Engine.levels["Crypt"] = () => Scene.Make("CollectableCoinIcon", Vector3.zero, typeof(GUIText), typeof(CollectableCoins));
		Engine.LoadLevel("Crypt");
		Engine.Step();
		Assert.Equal("2", GameObject.Find("CollectableCoinIcon").guiText.text);
	}

	[Fact]
	public void TheInventoryOpensShowsItsItemsAndSelectsOne()
	{
		Scene.Level("Trunk", () =>
		{
			Scene.Item("Crowbar").itemDescription = "A bent iron bar.";
			Scene.Item("Rope");
		});
		Engine.Step();
		// The order of these messages decides the slots.
		Inv.SendMessage("AddToInventory", "Crowbar");
		Inv.SendMessage("AddToInventory", "Rope");
		Assert.True(GameObject.Find("Crowbar_Inv").transform.position == new Vector3(198.5f, 1, 4));
		Assert.True(GameObject.Find("Rope_Inv").transform.position == new Vector3(199.5f, 1, 4));

		// Opening the inventory swaps to the inventory camera and shows the iInvX close button.
		Scene.TapGui("iGUI");
		Assert.True(Inventory.inventoryToggled);
		Assert.True(Inv.camera.enabled);
		Assert.False(GameObject.Find("Camera").camera.enabled);
		Assert.True(GameObject.Find("iInvX").guiTexture.enabled);

		// Tapping an item while the inventory is open shows its description for about 3 s without
		// selecting it.
		Scene.Tap(Inv, "Crowbar_Inv", 0.75f);
		var described = Time.time;
		Assert.Contains("A bent iron bar.", GUI.drawn);
		Assert.False(ItemSelect.showItemName);
		Assert.InRange(Scene.Until(() => !GUI.drawn.Contains("A bent iron bar.")) - described, 2.9f, 3.05f);

		// Closing turns the inventory camera off at once, but the toggle only clears within 0.2 s.
		Scene.TapGui("iInvX");
		Assert.False(Inv.camera.enabled);
		Engine.Run(0.2f);
		Assert.False(Inventory.inventoryToggled);
		// An iGUI tap right after closing does not reopen; after 0.3 s more it does.
		Scene.TapGui("iGUI");
		Assert.False(Inventory.inventoryToggled);
		Engine.Run(0.3f);
		// The touch that opens it again lands on an item lying under the button; it selects nothing.
		var ray = Inv.camera.ScreenPointToRay(MenuScene.Button("iGUI"));
		// Places the crowbar 4 units along the ray under the iGUI button, so the opening tap also
		// passes through it.
		GameObject.Find("Crowbar_Inv").transform.position = ray.origin + ray.direction * 4;
		Scene.TapGui("iGUI");
		Assert.True(Inventory.inventoryToggled);
		Assert.Equal("", ItemSelect.itemName);
		Engine.Step();
		// Tapping Rope selects it, names it on screen, returns to the main camera and closes the
		// inventory within 0.2 s.
		Scene.Tap(Inv, "Rope_Inv");
		Assert.Equal("Rope", ItemSelect.itemName);
		Assert.Contains("Rope", GUI.drawn);
		Assert.True(GameObject.Find("Camera").camera.enabled);
		Engine.Run(0.2f);
		Assert.False(Inventory.inventoryToggled);

		// Garage builds Rope before Crowbar, yet the slots keep the inventory's order.
		Engine.levels["Garage"] = () =>
		{
			Scene.Hud();
			Scene.Item("Rope");
			Scene.Item("Crowbar");
		};
		Engine.LoadLevel("Garage");
		Engine.Step();
		Assert.True(GameObject.Find("Crowbar_Inv").transform.position == new Vector3(198.5f, 1, 4));
		Assert.True(GameObject.Find("Rope_Inv").transform.position == new Vector3(199.5f, 1, 4));
	}

	[Fact]
	public void UsingAnItemShowsItsSuccessOrFailText()
	{
		// The crowbar succeeds on Crate_High, has a special failure on Door and fails plainly
		// anywhere else.
		Scene.Level("Garage", () =>
		{
			var crowbar = Scene.Item("Crowbar");
			crowbar.useItemSuccess = "Crate_High";
			crowbar.useItemSuccessDescription = "The lid comes off.";
			crowbar.isAnimated = true;
			crowbar.animationName = new AnimationClip { name = "CrateOpen" };
			crowbar.specialCode = true;
			crowbar.addToInv = "Plank";
			crowbar.removeFromInv = "Crowbar";
			crowbar.fxSuccess = new AudioClip { name = "Creak" };
			crowbar.audioSuccessDelay = 0.5f;
			crowbar.useItemSpecialFail = "Door";
			crowbar.useItemSpecialFailDescription = "It won't budge.";
			crowbar.useItemFailDescription = "That does nothing.";
			Scene.Item("Plank");
			var crate = Scene.Tappable("Crate_High", new Vector3(0, 0, 3), typeof(Animation), typeof(DoSomethingScript));
			crate.tag = "ItemUse";
			crate.GetComponent<DoSomethingScript>().setActiveRec = Off("Lid");
			crowbar.animatedObject = crate;
			foreach (var x in new[] { -1.5f, 1.5f }) Scene.Tappable(x < 0 ? "Door" : "Wall", new Vector3(x, 0, 3)).tag = "ItemUse";
		});
		Engine.Step();
		Inv.SendMessage("AddToInventory", "Crowbar");
		// Each pass reselects the crowbar; using it drops the selection and shows the text for
		// that target.
		foreach (var target in new[] { "Wall", "Door", "Crate_High" })
		{
			Scene.Select("Crowbar");
			Scene.Tap(target);
			Assert.False(ItemSelect.showItemName);
			Assert.Contains(target == "Wall" ? "That does nothing." : target == "Door" ? "It won't budge." : "The lid comes off.", GUI.drawn);
			// The success sound has a 0.5 s delay, so it is not logged at the moment of the tap.
			Assert.DoesNotContain("Sound Camera plays once Creak", Engine.log);
			// 3.5 s between targets lets the text and the delayed sound finish before the next
			// selection.
			Engine.Run(3.5f);
		}
		Assert.NotNull(GameObject.Find("Lid"));
		Assert.True(GameObject.Find("Crate_High").animation.IsPlaying("CrateOpen"));
		// Success adds the plank and removes the crowbar: the plank takes the first slot and the
		// crowbar's icon is moved to -300 on each axis.
		Assert.Equal(new[] { "Plank" }, Inventory.items);
		Assert.True(GameObject.Find("Plank_Inv").transform.position == new Vector3(198.5f, 1, 4));
		Assert.True(GameObject.Find("Crowbar_Inv").transform.position == new Vector3(-300, -300, -300));
		Assert.Contains("Sound Camera plays once Creak", Engine.log);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheXBesideASelectedItemDropsTheSelection()
	{
		Scene.Level("Garage", () =>
		{
			var crowbar = Scene.Item("Crowbar");
			crowbar.useItemSuccess = "Crate";
			crowbar.useItemSuccessDescription = "The lid comes off.";
			Scene.Tappable("Crate", new Vector3(0, 0, 3)).tag = "ItemUse";
		});
		Engine.Step();
		Inv.SendMessage("AddToInventory", "Crowbar");
		Scene.Select("Crowbar");
		Assert.Contains("Crowbar", GUI.drawn);
		// While an item is selected, the iGUI button is hidden and iGUIx drops the selection.
		Assert.False(GameObject.Find("iGUI").guiTexture.enabled);
		Scene.TapGui("iGUIx");
		Assert.False(ItemSelect.showItemName);
		Assert.DoesNotContain("Crowbar", GUI.drawn);
		Assert.False(GameObject.Find("iGUIx").guiTexture.enabled);
		Assert.True(GameObject.Find("iGUI").guiTexture.enabled && GameObject.Find("iMenu").guiTexture.enabled);
		// With nothing selected, tapping the crate shows no success text.
		Scene.Tap("Crate");
		Assert.DoesNotContain("The lid comes off.", GUI.drawn);
		Scene.Select("Crowbar");
		Scene.Tap("Crate");
		Assert.Contains("The lid comes off.", GUI.drawn);
	}
}
