using UnityEngine;

[System.Serializable]
public class CollectableCoins : MonoBehaviour
{
	[System.NonSerialized] public static int coinTotal;
	[System.NonSerialized] public static int coinsSpent;
}
