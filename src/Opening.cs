/*
 * Drives two scripted sequences through StartTheOpening. In the opening scene, Update starts it
 * once when OpeningVar.openingStart is raised, then clears the flag and latches doneReturn. With
 * credits set, Start raises creditsStart so that the first Update runs the credits branch instead.
 * That branch stops the player stats object at two heights and waits at each for a tap. It then
 * loads an ending scene chosen by the number of coins spent. The non-credits path is a fixed
 * timeline of cameras, sounds, texts and animations.
 */
using UnityEngine;
using System.Collections;

public class Opening : MonoBehaviour
{
	public GameObject dust, ghost, newsCam, newspaper, mainCam, letter;
	public Camera openCam, treeCam;
	public GameObject treeCamAni, twigSnap, hello1, hello2, evilLaugh, music, digging;
	private bool doneReturn;
	public GameObject graveDigger1, graveDigger2;
	public bool credits, creditsStart;
	public GameObject faceCamera, attackCamera;
	public bool waitForTap;
	public GameObject playerStats;
	public GUITexture tapToCont;
	private RaycastHit hit;
	
	void Start ()
	{
		if(credits)
			creditsStart = true;
	}
	
	void Update()
	{
		// In credits mode only a finished touch counts, and only while the prompt shows and a ray
		// of up to 10 units hits an ActionObject.
		if(credits)
		{
			Ray ray;
			foreach (Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Ended)
				{
					if(tapToCont.enabled == true)
					{
						ray = Camera.main.ScreenPointToRay(touch.position);
						if (Physics.Raycast(ray, out hit, 10))
						{
							if(hit.transform.CompareTag("ActionObject"))
							{
								waitForTap = true;
							}
						}
					}
				}
			}
		}
		
		// StartTheOpening clears creditsStart before its first yield, so one raise starts the
		// sequence only once.
		if(creditsStart)
			StartCoroutine(StartTheOpening());
		
		if(doneReturn)
			return;
		
		if(OpeningVar.openingStart)
		{
			OpeningVar.openingStart = false;
			StartCoroutine(StartTheOpening());
			doneReturn = true;
		}
		
	}
	
	IEnumerator StartTheOpening()
	{
		creditsStart = false;
		if(credits == false)
			music.audio.Play();
		digging.audio.Play();
		if(credits)
		{
			// SM_moveThis moves the object; this waits until it passes 3.3, then snaps it to
			// exactly 3.3 and stops it, so the stop point doesn't drift with frame time.
			while(playerStats.transform.position.y <= 3.3f)
				yield return null;
			
			playerStats.transform.position = new Vector3(playerStats.transform.position.x, 3.3f, playerStats.transform.position.z);
			((SM_moveThis)playerStats.GetComponent(typeof(SM_moveThis))).translationSpeedY = 0;
			yield return new WaitForSeconds(1);
			tapToCont.enabled = true;
			
			while(waitForTap == false)
				yield return null;
			
			tapToCont.enabled = false;
			waitForTap = false;
			((SM_moveThis)playerStats.GetComponent(typeof(SM_moveThis))).translationSpeedY = 0.13f;
			while(playerStats.transform.position.y <= 4.3f)
				yield return null;

			((SM_moveThis)playerStats.GetComponent(typeof(SM_moveThis))).translationSpeedY = 0;
			
			playerStats.transform.position = new Vector3(playerStats.transform.position.x, 4.3f, playerStats.transform.position.z);
			
			yield return new WaitForSeconds(1);
			tapToCont.enabled = true;
			
			while(waitForTap == false)
				yield return null;
			
			tapToCont.enabled = false;
			waitForTap = false;
			GameObject.Find("Camera").SendMessage("fadeOut");
			// Exactly 10 coins spent picks the true ending; any other count fades the music and
			// returns to the menu.
			if(CollectableCoins.coinsSpent == 10)
				GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "CarTrunkTrueEnding");
			else
			{
				VolumeFadeOut.fadeOutMusic = true;
				GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "Menu");
			}
			
			yield break;
		}
		// From here on, each wait sets the gap to the next cue; these first two add up to a 12
		// second lead-in before the face camera shows.
		yield return new WaitForSeconds(9);
		yield return new WaitForSeconds(3);
		mainCam.camera.enabled = false;
		faceCamera.SetActive(true);
		yield return new WaitForSeconds(3);
		mainCam.camera.enabled = true;
		faceCamera.SetActive(false);
		treeCamAni.animation.Play();
		treeCam.enabled = true;
		openCam.enabled = false;
		yield return new WaitForSeconds(2.7f);
		twigSnap.audio.Play();
		yield return new WaitForSeconds(0.3f);
		treeCam.enabled = false;
		openCam.enabled = true;
		hello1.guiText.enabled = true;
		yield return new WaitForSeconds(2);
		hello1.guiText.enabled = false;
		yield return new WaitForSeconds(2.5f);
		treeCam.enabled = true;
		openCam.enabled = false;
		yield return new WaitForSeconds(2.3f);
		twigSnap.audio.Play();
		yield return new WaitForSeconds(0.2f);
		treeCam.enabled = false;
		openCam.enabled = true;
		ghost.animation.Play();
		dust.SetActive(true);
		hello2.guiText.enabled = true;
		yield return new WaitForSeconds(2);
		hello2.guiText.enabled = false;
		yield return new WaitForSeconds(3);
		evilLaugh.audio.Play();
		yield return new WaitForSeconds(1.4f);
		graveDigger1.SetActive(false);
		graveDigger2.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		attackCamera.SetActive(true);
		yield return new WaitForSeconds(0.9f);
		Camera.main.SendMessage("fadeOut");
		yield return new WaitForSeconds(1);
		attackCamera.SetActive(false);
		mainCam.SetActive(false);
		newsCam.camera.enabled = true;
		yield return new WaitForSeconds(0.5f);
		newspaper.animation.Play();
		yield return new WaitForSeconds(1);
		light.enabled = false;
		letter.SetActive(true);
	}
	
}
