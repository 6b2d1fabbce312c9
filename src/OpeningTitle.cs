/*
 * Starts the title screen. It removes any persisting Plaint object and sends MenuRun to a helper
 * object. Three seconds later it hides that helper and the title fader and shows the buttons and
 * the animated social icons.
 */
using UnityEngine;
using System.Collections;

public class OpeningTitle : MonoBehaviour
{
	public GameObject buttons, facebook, twitter, titleFader;
	private GameObject menuFuckingFix;
	
	void Start () 
	{
		if(GameObject.Find("Plaint"))
			Destroy(GameObject.Find("Plaint"));
		
		titleFader = GameObject.Find("TitleFader");
		
		menuFuckingFix = GameObject.Find("menufucker");
		StartCoroutine(OpeningSequence());
	}
	
	IEnumerator OpeningSequence()
	{
		menuFuckingFix.SendMessage("MenuRun");
		
		yield return new WaitForSeconds (3);
		menuFuckingFix.SetActive(false);
		buttons.SetActive(true);
		facebook.SetActive(true);
		twitter.SetActive(true);
		facebook.animation.Play();
		twitter.animation.Play();
		titleFader.SetActive(false);
	}
}
