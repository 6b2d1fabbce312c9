using UnityEngine;

// On "CollectableCoinIcon": shows the coins collected.
[System.Serializable]
public class CollectableCoins : MonoBehaviour
{
	[System.NonSerialized] public static int coinTotal;
	[System.NonSerialized] public static int coinsSpent;

	// The total lasts across levels, so each level's icon shows it from the start.
	void Start() { UpdateCoinCount(); }

	void UpdateCoinCount() { guiText.text = coinTotal.ToString(); }
}
