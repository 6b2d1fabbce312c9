/*
 * Each CannonTurn call steps the cannon through four turn animations in a loop, 0 to 1 to 2 to 3
 * and back to 0.
 */
using UnityEngine;

[System.Serializable]
public class CannonScript : MonoBehaviour {
	public int cannonPos;
	
	public virtual void CannonTurn() {
		switch (cannonPos) {   
			case 0:
				cannonPos++;
				this.animation.Play("CannonTurn1");
				// The fuse blocker is off only at position 1, after the first turn. Values outside
				// 0 to 3 change nothing.
				GameObject.Find("FuseWrongWayBlocker").collider.enabled = false;
				break;
			case 1:
				cannonPos++;
				this.animation.Play("CannonTurn2");
				GameObject.Find("FuseWrongWayBlocker").collider.enabled = true;
				break;
			case 2:
				cannonPos++;
				this.animation.Play("CannonTurn3");
				GameObject.Find("FuseWrongWayBlocker").collider.enabled = true;
				break;
			case 3:
				cannonPos = 0;
				this.animation.Play("CannonTurn4");
				GameObject.Find("FuseWrongWayBlocker").collider.enabled = true;
				break;
			default:
				break;
		}
	}

	public virtual void Main() {
	}
}
