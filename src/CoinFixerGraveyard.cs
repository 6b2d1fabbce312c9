using UnityEngine;

[System.Serializable]
public class CoinFixerGraveyard : MonoBehaviour {
	
	/// <summary>
	/// A coinTotal of exactly 1 hides the scene coin on first load.
	/// </summary>
	public virtual void Start() {
		if (CollectableCoins.coinTotal == 1) {
			GameObject.Find("CollectableCoin").SetActive(false);
		}
	}

	/// <summary>
	/// Repeats the check after a save loads, since restored objects may bring the coin back.
	/// </summary>
	public virtual void OnDeserialized() {
		// A save may bring the coin back already off, and Find skips inactive objects.
		if (CollectableCoins.coinTotal == 1 && GameObject.Find("CollectableCoin")) {
			GameObject.Find("CollectableCoin").SetActive(false);
		}
	}

	public virtual void Main() {
	}
}
