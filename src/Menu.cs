/*
 * Turns a tap on one main menu button into its action. Start maps the GameObject's name to a
 * number, which is 0 for an unknown name. While options are off and noTouch is clear, Update
 * starts MenuRun when the first touch begins on this texture. MenuRun waits 0.15 s, acts on the
 * number, then dims the texture to a third alpha; a 0 leaves it lit.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour
{
	public GUITexture play, exit, options, achievements;
	GameObject buttons;
	public GameObject cam, optBlock, loadingGO;
	private string goName;
	private int goNum;
	internal GUITexture alf;
	public bool noTouch;
	
	
	void Start () 
	{
		buttons = GameObject.Find("Buttons");
		
		goName = gameObject.name;
		
		if(goName == "ButtonPlay")
			goNum = 1;
		if(goName == "ButtonAchievements")
			goNum = 2;
		if(goName == "ButtonOptions")
			goNum = 3;
		if(goName == "ButtonExit")
			goNum = 4;
		
		alf = gameObject.guiTexture;
	}
	
	void Update()
	{
		if(OptionsMenu.optionsAreOn || noTouch)
			return;
		
		if(Input.touchCount > 0)
		{
			if(alf.HitTest(Input.GetTouch(0).position))
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					alf.color = new Color(1,1,1, 1);
					buttons.audio.Play();
					StartCoroutine(MenuRun());
				}
			}
		}
	}
	
	IEnumerator MenuRun()
	{
		yield return new WaitForSeconds (0.15f);
		
		switch(goNum)
		{
			case 1:
				Camera.main.SendMessage("fadeOut");
				// With any saved game, each of the player's saved entries goes to the loader in
				// turn; with none, the music fades and the opening level loads instead.
				if(LevelSerializer.SavedGames.Count > 0)
				{
					foreach (var sg in LevelSerializer.SavedGames[LevelSerializer.PlayerName])
					{
						LevelSerializer.LoadSavedLevel (sg.Data);
					}
				}
				else
				{
					VolumeFadeOut.fadeOutMusic = true;
					loadingGO.SendMessage("LoadLevelA", "Graveyard_Opening");
				}
				break;
				
			case 2:
				gameObject.SendMessage("OpenAchievementScreen");
				break;
				
			case 3:
				cam.camera.enabled = false;
				OptionsMenu.optionsAreOn = true;
				optBlock.collider.enabled = false;
				break;
				
			case 4:
				Application.Quit();
				break;
				
			default:
				yield break;
		}
		Color fadedColor = alf.color;
		fadedColor.a = 0.33333f;
		alf.color = fadedColor;
		
	}

}
