/*
 * Plays its audio half a second after start. After another 20.5 s it fades the music and the
 * CamOpening view and loads House.
 */
using UnityEngine;
using System.Collections;

public class PlayOnFirstUpdate : MonoBehaviour
{
	void Start () { StartCoroutine(OneTime()); }
	
	IEnumerator OneTime()
	{
		yield return new WaitForSeconds (0.5f);
		audio.Play();
		yield return new WaitForSeconds (20.5f);
		VolumeFadeOut.fadeOutMusic = true;
		GameObject.Find("CamOpening").SendMessage("fadeOut");
		GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "House");
	}
}
