/*
 * Closes the mausoleum door on the first trigger entry. The static flag makes later entries on any
 * instance do nothing.
 */
using UnityEngine;

[System.Serializable]
public class CloseDoor : MonoBehaviour {
	public GameObject door;
	static public bool doorOpen = true;

	public virtual void OnTriggerEnter() {
		if(doorOpen) {
			door.animation.Play("MausoleumDoorClose");
			doorOpen = false;
		}
	}

	public virtual void Main() {
	}
}
