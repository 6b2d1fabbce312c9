using UnityEngine;

// On the bowl stand: the bowls must come in the order Water, Earth, Fire, Air; the sword starts
// the order again.
[System.Serializable]
public class WhichBowl : MonoBehaviour
{
	[System.NonSerialized] public static string bowlName;
	// The bowl just placed: Water 1, Earth 2, Fire 3, Air 4.
	[System.NonSerialized] public static int currentBowl;
	// The bowl the order waits for next.
	[System.NonSerialized] public static int bowlNumber = 1;
	// No wrong bowl came since the order started.
	[System.NonSerialized] public static bool stillAlive = true;
	[System.NonSerialized] public static bool dontTurnOnColliderForSword;

	// The item in hand names the bowl, Water giving StandWater. It is taken while the item is
	// selected, because using it clears the selection before the stand's DoSomething reads it.
	void Update()
	{
		if (ItemSelect.showItemName)
			bowlName = "Stand" + ItemSelect.itemName;
	}

	void CheckForWin()
	{
		if (currentBowl != bowlNumber || !stillAlive)
		{
			stillAlive = false;
			return;
		}
		bowlNumber++;
		// The fourth right bowl solves the stand, so the sword stays in it.
		if (bowlNumber > 4)
			dontTurnOnColliderForSword = true;
	}
}
