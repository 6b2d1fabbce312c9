/*
 * Runs a tap-to-dismiss sequence gated by the static noTappy flag, which all instances share.
 * Start blocks taps, and on the object named "LetterToMain", Delay lifts the block after four
 * seconds and shows the tap prompt. Tapping "Newspaper" hides it and enables the letter's
 * collider, then ReadyOrNot sets letterReady after one second and reruns Delay. Once letterReady
 * is set, tapping any other instance deactivates it and asks "LoadLevel" to load "HouseOpening".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DismissPaper : MonoBehaviour
{
	private RaycastHit hit ;
	public GameObject letter ;
	[System.NonSerialized]
	public static bool letterReady  = false;
	public GameObject newspaper  = null;
	public GameObject tapCont  = null;
	[System.NonSerialized]
	public static bool noTappy  = false;
	
	public virtual void  Start ()
	{
		noTappy = true;
		if (this.gameObject.name == "LetterToMain")
		{
			StartCoroutine(Delay());
		}
	}
	
	public virtual void  Update ()
	{
		if (noTappy)
		{
			return;
		}
		//If the player touches the screen
		foreach (Touch touch in Input.touches) if (touch.phase == TouchPhase.Ended)
		    {
			    //Create a ray that points at wherever the player is touching, using the parent's camera
			    Ray ray = this.transform.parent.camera.ScreenPointToRay(((Vector3)(touch.position)));
			    //If the ray hits something
			    if ((Physics.Raycast(ray, out hit, 100f)) && ((hit.collider.gameObject == this.gameObject)))
			    {
				    if (this.gameObject.name == "Newspaper")
				    {
					    letter.collider.enabled = true;
					    tapCont.guiTexture.enabled = false;
					    StartCoroutine(ReadyOrNot());
					    this.gameObject.renderer.enabled = false;
					    this.gameObject.collider.enabled = false;
				    }
				    else if (letterReady)
				    {
					    this.gameObject.SetActive(false);
					    tapCont.guiTexture.enabled = false;
					    GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "HouseOpening");
				    }
			    }
		    }
	}
	
	public virtual IEnumerator  Delay (){
		// Because the flag is static, this ignores taps on every instance for the four seconds.
		noTappy = true;
		yield return new WaitForSeconds(4f);
		tapCont.guiTexture.enabled = true;
		noTappy = false;
	}
	
	public virtual IEnumerator  ReadyOrNot (){
		yield return new WaitForSeconds(1);
		letterReady = true;
		StartCoroutine(Delay());
	}
}
