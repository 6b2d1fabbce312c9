/*
 * Puzzle scenes are built inside Scene.Level, then driven by taps, frame steps and timed runs, and
 * the resulting objects, flags, sounds and animations are asserted on. The helpers lay out grids
 * of linked pieces, park objects out of view and fake the zoomed-in state. Scene.Level resets
 * every static field in the game assembly to its starting value. That is why each test sets its
 * puzzle's static enable flag only after loading. Each test also steps one frame after loading and
 * before its first tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	/// <summary>
	/// Fills a numbered public field chosen by its built name, such as pin3. A misspelled name
	/// makes GetField return null, so SetValue throws.
	/// </summary>
	static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

	// Puzzle pieces in a grid in front of the camera, each linked to all of them as field prefix1..N.
	static T[] Pieces<T>(string name, int count, int columns, float z, string prefix) where T : Component
	{
		var pieces = Enumerable.Range(1, count).Select(i =>
		{
			var go = Scene.Tappable(name + i, new Vector3((i - 1) % columns - (columns - 1) / 2f, (i - 1) / columns - 1, z), typeof(AudioSource), typeof(Animation), typeof(T));
			// An 0.8 collider leaves a gap between neighbours one unit apart, so a tap at a
			// piece's centre hits only that piece.
			go.collider.size = new Vector3(0.8f, 0.8f, 0.8f);
			return go.GetComponent<T>();
		}).ToArray();
		// Every piece gets every piece, itself included, with 1-based field numbers matching the
		// object names.
		foreach (var p in pieces)
			for (var i = 0; i < count; i++) Set(p, prefix + (i + 1), pieces[i].gameObject);
		return pieces;
	}

	/// <summary>
	/// The object is parked at y = 50, out of the camera's view, and carries a disabled collider.
	/// Tests that need it on enable it, so asserts can see the puzzle switching it either way.
	/// </summary>
	static GameObject Hidden(string name, params System.Type[] components)
	{
		var go = Scene.Make(name, new Vector3(0, 50, 0), components);
		go.AddComponent<Collider>().enabled = false;
		return go;
	}

	/// <summary>
	/// Fakes a finished zoom without moving the camera: the close button is shown and the puzzle's
	/// name is set.
	/// </summary>
	static void ZoomedOn(string puzzle) { GameObject.Find("PuzzleZoomGUIx").guiTexture.enabled = true; DoSomethingScript.puzzleZoom = puzzle; }

	/// <summary>
	/// The zoom close button's visibility is the tests' sign that a close-up is open.
	/// </summary>
	static bool Zoomed { get { return GameObject.Find("PuzzleZoomGUIx").guiTexture.enabled; } }

	[Fact]
	public void TheZoomMovesTheCameraOntoThePuzzleAndBack()
	{
		// Captured from inside the build callback, because the level's objects only exist once
		// Scene.Level runs it.
		Transform target = null;
		Scene.Level("Church", () =>
		{
			target = Scene.Make("PaperView", new Vector3(0, 2, 1)).transform;
			target.rotation = Quaternion.Euler(30, 0, 0);
			var paper = Scene.Tappable("PuzzlePaper", new Vector3(0, 0, 3), typeof(DoSomethingScript), typeof(CameraMatchData));
			paper.tag = "ActionObject";
			paper.GetComponent<CameraMatchData>().targetPos = target;
			Scene.Make("Other", Vector3.zero, typeof(CameraMatchData)).GetComponent<CameraMatchData>().targetPos = paper.transform;
		});
		var camera = GameObject.Find("Camera").transform;
		Engine.Step();
		Scene.Tap("PuzzlePaper");
		// Tap time, so that Until below measures how long the zoom takes.
		var start = Time.time;
		GameObject.Find("Other").GetComponent<CameraMatchData>().focusCamera = true;
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("Dual Joysticks"));
		Assert.False(GameObject.Find("iMenu").guiTexture.enabled);
		// Half a second in, the camera has barely risen towards the target at y = 2.
		Assert.InRange(camera.position.y, 0, 0.1f);
		// The zoom must finish between 2 and 2.1 seconds after the tap.
		Assert.InRange(Scene.Until(() => Zoomed) - start, 2, 2.1f);
		Assert.True(camera.position == target.position);
		Assert.InRange(camera.eulerAngles.x, 29.9f, 30.1f);
		Assert.True(Zoomed);
		Assert.False(GameObject.Find("PuzzlePaper").collider.enabled);
		Assert.False(GameObject.Find("Player").collider.enabled);

		// Closing the zoom puts the camera back at the origin, restores the HUD and the paper's
		// collider, and clears the puzzle name.
		Scene.TapGui("PuzzleZoomGUIx");
		Assert.True(camera.position == Vector3.zero);
		Assert.False(Zoomed);
		Assert.True(GameObject.Find("PuzzlePaper").collider.enabled);
		Assert.NotNull(GameObject.Find("Dual Joysticks"));
		Assert.True(GameObject.Find("iMenu").guiTexture.enabled);
		Assert.Equal("", DoSomethingScript.puzzleZoom);
	}

	[Fact]
	public void TheLockpickOpensTheLibraryDoorWhenAllPinsPointRight()
	{
		Scene.Level("Library", () =>
		{
			Pieces<LockpickPuzzle>("Pin", 4, 4, 5, "pin");
			Hidden("Success2D", typeof(AudioSource));
			Hidden("LibraryDoorPt4").collider.enabled = true;
			Hidden("LibraryDoorBlocker");
			Hidden("LibraryDoor", typeof(Animation));
		});
		Engine.Step();
		// Both statics were reset by Scene.Level, so they are set here, after loading.
		ZoomedOn("Lockpick");
		LockpickPuzzle.pinsMovable = true;
		Scene.Tap("Pin1");
		// A single tap on Pin1 leaves only Pin4 pointing left.
		Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(i => GameObject.Find("Pin" + i).GetComponent<LockpickPuzzle>().left));
		Assert.True(GameObject.Find("Pin2").animation.IsPlaying("PinFlip2"));
		// Each pin tap waits 0.1 s for the previous flip.
		foreach (var pin in new[] { "Pin2", "Pin3" }) { Engine.Run(0.1f); Scene.Tap(pin); }
		Engine.Run(0.2f);
		Assert.False(GameObject.Find("Success2D").audio.isPlaying);
		Scene.Tap("Pin4");
		// The success sound starts within 0.15 s of the last pin, and pinsMovable turns off so
		// further taps do nothing.
		Engine.Run(0.15f);
		Assert.True(GameObject.Find("Success2D").audio.isPlaying);
		Assert.False(LockpickPuzzle.pinsMovable);
		// A second later the zoom is closed and the door is animating, with its tap collider
		// swapped for the blocker.
		Engine.Run(1);
		Assert.False(Zoomed);
		Assert.True(GameObject.Find("LibraryDoor").animation.isPlaying);
		Assert.False(GameObject.Find("LibraryDoorPt4").collider.enabled);
		Assert.True(GameObject.Find("LibraryDoorBlocker").collider.enabled);
	}

	[Fact]
	public void TheElectricBoxOpensWhenAllThreeLampsAreLit()
	{
		// Two distinct materials, so Assert.Same can tell a lamp's colour by reference.
		Material red = new Material(), green = new Material();
		RotateCircuit[] pieces = null;
		Scene.Level("Church", () =>
		{
			pieces = Pieces<RotateCircuit>("Circuit", 16, 4, 6, "circuit");
			var lights = Enumerable.Range(1, 3).Select(i => Scene.Make("Lamp" + i, new Vector3(0, 50, 0), typeof(Renderer))).ToArray();
			var winning = Scene.Make("WinningLight", Vector3.zero);
			// GameObject.Find skips inactive objects, so WinningLight reads as null until the
			// puzzle activates it.
			winning.SetActive(false);
			foreach (var p in pieces)
			{
				p.waterMatRed = red;
				p.waterMatGreen = green;
				p.winningLight = winning;
				for (var i = 0; i < 3; i++) Set(p, "light" + (i + 1), lights[i]);
			}
			// Zero-based indexes: Circuit1 and Circuit15 need one turn and Circuit6 needs two.
			// Lamp1, Lamp2 and Lamp3 turn green in that order as each one is satisfied.
			pieces[0].numOfSpinsForWin = 1;
			pieces[5].numOfSpinsForWin = 2;
			pieces[14].numOfSpinsForWin = 1;
			Hidden("ElectricBoxDecoration");
			Hidden("ElectricBoxPuzzle", typeof(AudioSource));
			Scene.Make("DarkBlocker", new Vector3(0, 50, 0));
		});
		Engine.Step();
		ZoomedOn("ElectricBoxPuzzle");
		RotateCircuit.rotateCircuits = true;
		Scene.Tap("Circuit1");
		// One tap turns the piece to 270 degrees on x.
		Assert.InRange(GameObject.Find("Circuit1").transform.eulerAngles.x, 269.9f, 270.1f);
		Assert.Same(green, GameObject.Find("Lamp1").renderer.material);
		Assert.Same(red, GameObject.Find("Lamp2").renderer.material);
		// After Circuit6's first tap Lamp2 is still red; the second tap makes it green.
		Scene.Tap("Circuit6");
		Assert.Same(red, GameObject.Find("Lamp2").renderer.material);
		Scene.Tap("Circuit6");
		Assert.Same(green, GameObject.Find("Lamp2").renderer.material);
		Assert.Null(GameObject.Find("WinningLight"));
		Scene.Tap("Circuit15");
		Assert.Same(green, GameObject.Find("Lamp3").renderer.material);
		// The third lamp completes the box: the winning light shows, DarkBlocker goes, the sound
		// plays and the circuits lock.
		Assert.NotNull(GameObject.Find("WinningLight"));
		Assert.Null(GameObject.Find("DarkBlocker"));
		Assert.True(GameObject.Find("ElectricBoxPuzzle").audio.isPlaying);
		Assert.False(RotateCircuit.rotateCircuits);
		Engine.Run(1.5f);
		Assert.False(Zoomed);
	}

	[Fact]
	public void TheLetterWheelsOpenTheTombWhenAllAreRight()
	{
		Scene.Level("Graveyard", () =>
		{
			var wheels = Pieces<RotatePuzzleLetters>("Letter", 21, 7, 3.5f, "letter");
			// Letter1 drags Letter2 along, so one tap on Letter1 also satisfies Letter2's one-spin
			// goal.
			wheels[0].rotateWithMe1 = wheels[1].gameObject;
			wheels[0].numOfSpinsForWin = wheels[1].numOfSpinsForWin = 1;
			wheels[2].numOfSpinsForWin = 2;
			var opened = Scene.Make("CircleTombOpened", Vector3.zero);
			opened.SetActive(false);
			foreach (var w in wheels) w.circleTombOpened = opened;
			Hidden("LetterGroupPuzzle", typeof(AudioSource)).collider.enabled = true;
			Scene.Make("Tombstone_WithPuzzle", new Vector3(0, 50, 0), typeof(Animation));
			Scene.Make("CircleTomb", new Vector3(0, 50, 0));
		});
		Engine.Step();
		ZoomedOn("LetterGroupPuzzle");
		RotatePuzzleLetters.spinLetterWheel = true;
		Scene.Tap("Letter1");
		Assert.Equal(1, GameObject.Find("Letter2").GetComponent<RotatePuzzleLetters>().countOfSpins);
		Assert.True(GameObject.Find("Letter2").transform.eulerAngles == GameObject.Find("Letter1").transform.eulerAngles);
		// Letter3 needs two taps; after the first, the closed tomb is still there.
		Scene.Tap("Letter3");
		Assert.NotNull(GameObject.Find("CircleTomb"));
		Scene.Tap("Letter3");
		// The second tap solves it: the wheels lock, the puzzle's collider is disabled, and a
		// second later the tombstone animates and the open tomb replaces the closed one.
		Assert.False(RotatePuzzleLetters.spinLetterWheel);
		Assert.False(GameObject.Find("LetterGroupPuzzle").collider.enabled);
		Engine.Run(1);
		Assert.False(Zoomed);
		Assert.True(GameObject.Find("Tombstone_WithPuzzle").animation.isPlaying);
		Assert.Null(GameObject.Find("CircleTomb"));
		Assert.NotNull(GameObject.Find("CircleTombOpened"));
	}

	[Fact]
	public void TheGraveWheelsOpenTheGraveWhenAllEightAreRight()
	{
		Scene.Level("Graveyard", () =>
		{
			// Only Number1 is given a goal, two spins.
			Pieces<SpinWheel>("Number", 8, 8, 4, "number")[0].numOfSpinsForWin = 2;
			Hidden("GraveSpinner", typeof(AudioSource)).collider.enabled = true;
			Scene.Make("GraveTop", new Vector3(0, 50, 0), typeof(Animation));
		});
		Engine.Step();
		ZoomedOn("GraveSpinner");
		SpinWheel.spinWheel = true;
		// One tap on Number2 and two on Number1 leave the puzzle unsolved.
		Scene.Tap("Number2");
		Scene.Tap("Number1");
		Scene.Tap("Number1");
		Assert.True(SpinWheel.spinWheel);
		// Ten taps on Number2 in total bring its countOfSpins back to 0, and that solves the grave
		// at once.
		for (var i = 0; i < 9; i++) Scene.Tap("Number2");
		Assert.Equal(0, GameObject.Find("Number2").GetComponent<SpinWheel>().countOfSpins);
		Assert.False(SpinWheel.spinWheel);
		Assert.True(GameObject.Find("GraveTop").animation.isPlaying);
		Assert.False(GameObject.Find("GraveSpinner").collider.enabled);
		Assert.False(Zoomed);
	}

	[Fact]
	public void TheCardReaderOpensTheBasementOnlyForItsCode()
	{
		Scene.Level("Church", () =>
		{
			var digit = Scene.Make("Digit", new Vector3(0, 50, 0));
			// Slot n sits at (n, 40, 0), so a placed digit's position shows which slot it took.
			var slots = Enumerable.Range(1, 4).Select(i => Scene.Make("Slot" + i, new Vector3(i, 40, 0))).ToArray();
			for (var n = 0; n < 10; n++)
			{
				// but0 to but9 are spaced 0.5 apart from x = -2.25 to 2.25, and their 0.4
				// colliders do not overlap.
				var button = Scene.Tappable("but" + n, new Vector3(n * 0.5f - 2.25f, 0, 3), typeof(ButtonPress)).GetComponent<ButtonPress>();
				button.collider.size = new Vector3(0.4f, 0.4f, 0.4f);
				button.insNumber = digit;
				for (var i = 0; i < 4; i++) Set(button, "pos" + (i + 1), slots[i]);
			}
			foreach (var name in new[] { "Group88", "CardReaderPuzzle", "crScreen" }) Scene.Make(name, new Vector3(0, 50, 0), typeof(AudioSource));
			Scene.Make("DoorBasement", new Vector3(0, 50, 0), typeof(AudioSource), typeof(Animation));
			Scene.Make("ConvoGoToWhiteRoom", new Vector3(0, 50, 0), typeof(Conversation)).GetComponent<Conversation>().line1 = "m|A way down.";
		});
		Engine.Step();
		ZoomedOn("CardReaderPuzzle");
		ButtonPress.buttonsReady = true;
		// A wrong four-digit code, 1234, plays the screen sound and puts its fourth digit,
		// newNum4, in Slot4.
		foreach (var n in new[] { 1, 2, 3, 4 }) Scene.Tap("but" + n);
		Assert.True(GameObject.Find("crScreen").audio.isPlaying);
		Assert.True(GameObject.Find("newNum4").transform.position == new Vector3(4, 40, 0));
		// A fifth digit clears the entry. A second later the placed digits are gone and entry
		// starts again from slot 1.
		Scene.Tap("but7");
		Assert.Equal("", ButtonPress.number1);
		Engine.Run(1);
		Assert.Null(GameObject.Find("newNum1"));
		Assert.Equal(1, ButtonPress.positionHolder);
		// The right code, 7420, opens the basement at once and closes the zoom. The conversation
		// text is drawn on the next frame.
		foreach (var n in new[] { 7, 4, 2, 0 }) Scene.Tap("but" + n);
		Assert.True(GameObject.Find("DoorBasement").animation.isPlaying);
		Assert.True(GameObject.Find("CardReaderPuzzle").audio.isPlaying);
		Assert.False(Zoomed);
		Engine.Step();
		Assert.Contains("A way down.", GUI.drawn);
	}

	[Fact]
	public void TheCardReaderCloseUpClosesFromItsX()
	{
		Scene.Level("Church", () =>
		{
			Scene.Tappable("CardReaderNumbers", new Vector3(0, 0, 3), typeof(DoSomethingScript)).tag = "ActionObject";
			// Tagged as the main camera, so the touch scripts cast their rays from it in the close-up.
			var puzzleCamera = Scene.Make("PuzzleCamera", new Vector3(0, 50, 0), typeof(Camera));
			puzzleCamera.tag = "MainCamera";
			puzzleCamera.camera.enabled = false;
			Scene.Make("Dust Storm", Vector3.zero, typeof(ParticleEmitter));
			Scene.Gui("PuzzleGUIx", 0.5f, 0.9f).AddComponent<PuzzleQuit>();
		});
		Engine.Step();
		Scene.Tap("CardReaderNumbers");
		// Opening the close-up switches to the puzzle camera, starts the dust and hides the menu
		// button.
		Assert.True(GameObject.Find("PuzzleCamera").camera.enabled && GameObject.Find("Dust Storm").particleEmitter.emit);
		Assert.False(GameObject.Find("iMenu").guiTexture.enabled);
		var x = MenuScene.Button("PuzzleGUIx");
		// A tap 200 pixels to the right of the X must leave the puzzle open.
		Engine.Tap(new Vector2(x.x + 200, x.y));
		Assert.True(PuzzleQuit.puzzleActive);
		Scene.TapGui("PuzzleGUIx");
		Assert.False(PuzzleQuit.puzzleActive);
		// Tapping the X undoes all of it: puzzle camera, dust and X off, main camera and menu back
		// on.
		Assert.False(GameObject.Find("PuzzleCamera").camera.enabled || GameObject.Find("Dust Storm").particleEmitter.emit);
		Assert.True(GameObject.Find("Camera").camera.enabled);
		Assert.False(GameObject.Find("PuzzleGUIx").guiTexture.enabled);
		Assert.True(GameObject.Find("iMenu").guiTexture.enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheBowlStandTakesTheBowlsInOrderUntilTheSwordRestartsIt()
	{
		GameObject sword = null;
		var items = new[] { "Water", "Earth", "Fire", "Air", "Sword" };
		Scene.Level("Cave", () =>
		{
			sword = Scene.Make("SwordInStand", new Vector3(0, 50, 0), typeof(Animation));
			sword.AddComponent<Collider>();
			sword.SetActive(false);
			var stand = Scene.Tappable("RockstandFirebowl", new Vector3(0, 0, 3), typeof(DoSomethingScript), typeof(WhichBowl));
			stand.tag = "ItemUse";
			// The stand's record of the sword, which the stand's scripts can reactivate.
			stand.GetComponent<DoSomethingScript>().setActiveRec = sword;
			foreach (var name in items)
			{
				var item = Scene.Item(name);
				item.useItemSuccess = "RockstandFirebowl";
				item.specialCode = true;
			}
		});
		Engine.Step();
		foreach (var name in items) GameObject.Find("InventoryCamera").SendMessage("AddToInventory", name);
		// Selects the item, uses it on the stand and waits for the placement to finish: 1.1 s for
		// the sword and 2.1 s for a bowl.
		void Place(string bowl)
		{
			Scene.Select(bowl);
			Scene.Tap("RockstandFirebowl");
			Engine.Run(bowl == "Sword" ? 1.1f : 2.1f);
		}
		// Fire before Earth breaks the order: stillAlive goes false with bowlNumber left at 2.
		foreach (var bowl in new[] { "Water", "Fire" }) Place(bowl);
		Assert.False(WhichBowl.stillAlive);
		Assert.Equal(2, WhichBowl.bowlNumber);
		// The sword restarts the stand, turns its own collider on and leaves the inventory.
		Place("Sword");
		Assert.True(sword.collider.enabled);
		Assert.True(WhichBowl.stillAlive);
		Assert.DoesNotContain("Sword", Inventory.items);
		// After three bowls in order the flag is still off; the fourth, Air, sets it.
		foreach (var bowl in new[] { "Water", "Earth", "Fire" }) Place(bowl);
		Assert.False(WhichBowl.dontTurnOnColliderForSword);
		Place("Air");
		Assert.True(WhichBowl.dontTurnOnColliderForSword);
		// The sword was used up earlier, so it is added again. This time its collider ends up off.
		GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "Sword");
		Place("Sword");
		Assert.False(sword.collider.enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheCannonTurnsThroughFourPositionsAndFiresThroughTheWall()
	{
		GameObject cannonEvent = null;
		Scene.Level("Cave", () =>
		{
			var turner = Scene.Tappable("CannonTurner", new Vector3(0, 0, 3), typeof(Animation), typeof(AudioSource), typeof(DoSomethingScript));
			turner.tag = "ActionObject";
			Scene.Make("Cannon", new Vector3(0, 50, 0), typeof(Animation), typeof(CannonScript));
			Hidden("FuseWrongWayBlocker").collider.enabled = true;
			Scene.Make("Fuse", new Vector3(0, 50, 0));
			// Wall and FuseBurning start visible, while Rocks, Impact and Fire start hidden.
			var parts = new[] { "Wall", "Rocks", "Impact", "Fire", "FuseBurning" }.Select(n => Scene.Make(n, new Vector3(0, 60, 0))).ToArray();
			parts[1].SetActive(false);
			parts[2].SetActive(false);
			parts[3].SetActive(false);
			cannonEvent = Scene.Make("CannonEvent", Vector3.zero, typeof(CannonFire));
			var fire = cannonEvent.GetComponent<CannonFire>();
			fire.collapsingWall = parts[0];
			fire.rocks = parts[1];
			fire.cannonImpact = parts[2];
			fire.cannonFire = parts[3];
			fire.fuseBuring = parts[4];
			// Kept inactive until the cannon has turned, and activated below to fire.
			cannonEvent.SetActive(false);
		});
		Engine.Step();
		var blocker = GameObject.Find("FuseWrongWayBlocker").collider;
		var cannon = GameObject.Find("Cannon").GetComponent<CannonScript>();
		// The first turn plays CannonTurn1, drops the wrong-way blocker and disables the turner
		// while it turns.
		Scene.Tap("CannonTurner");
		Assert.True(cannon.animation.IsPlaying("CannonTurn1"));
		Assert.False(blocker.enabled);
		Assert.False(GameObject.Find("CannonTurner").collider.enabled);
		// Turns 2 to 4 each wait 1.1 s for the last animation, and each one puts the blocker back.
		for (var turn = 2; turn <= 4; turn++)
		{
			Engine.Run(1.1f);
			Scene.Tap("CannonTurner");
			Assert.True(cannon.animation.IsPlaying("CannonTurn" + turn));
			Assert.True(blocker.enabled);
		}
		// Four turns bring cannonPos back round to 0.
		Assert.Equal(0, cannon.cannonPos);

		cannonEvent.SetActive(true);
		// After 2.1 s the fuse has burned out and the fire shows, but the wall still stands. Half
		// a second later the wall is gone, the rocks and the turned impact appear, and the fuse is
		// removed.
		Engine.Run(2.1f);
		Assert.Null(GameObject.Find("FuseBurning"));
		Assert.NotNull(GameObject.Find("Fire"));
		Assert.NotNull(GameObject.Find("Wall"));
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("Wall"));
		Assert.NotNull(GameObject.Find("Rocks"));
		Assert.InRange(GameObject.Find("Impact").transform.eulerAngles.x, 269.9f, 270.1f);
		Assert.Null(GameObject.Find("Fuse"));
		Assert.False(GameObject.Find("CannonTurner").collider.enabled);
	}
}
