/*
 * On a fresh level load, plays a timed cannon shot. After two seconds the fuse gives way to the
 * firing effect. Half a second later the impact appears, the wall is replaced by rocks, and the
 * fuse and cannon turner are switched off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CannonFire : MonoBehaviour {
	public GameObject collapsingWall;
	public GameObject rocks;
	public GameObject cannonImpact;
	public GameObject cannonFire;
	public GameObject fuseBuring;
	
	public virtual void Start() {
		if(LevelSerializer.IsDeserializing) {
			return;
		}
		StartCoroutine(CannonEvent());	
	}

	public virtual IEnumerator CannonEvent() {
		yield return new WaitForSeconds(2.0f);
		fuseBuring.SetActive(false);
		cannonFire.SetActive(true);
		yield return new WaitForSeconds(.5f);
		cannonImpact.SetActive(true);
		cannonImpact.transform.Rotate(-90, 0, 0);
		collapsingWall.SetActive(false);
		rocks.SetActive(true);
		GameObject.Find("Fuse").SetActive(false);
		GameObject.Find("CannonTurner").collider.enabled = false;
	}

	public virtual void Main() {
	}
}
