using UnityEngine;

// On "CollectableCoinIcon": shows the coins collected.
[System.Serializable]
public class CollectableCoins : MonoBehaviour
{
	[System.NonSerialized] public static int coinTotal;
	[System.NonSerialized] public static int coinsSpent;

	void UpdateCoinCount() { guiText.text = coinTotal.ToString(); }
}
