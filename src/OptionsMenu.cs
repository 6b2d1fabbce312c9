/*
 * Runs the options screen while the static optionsAreOn is set. Start finds the slider and the
 * persistent object and resets game-wide state for a new game. Update raycasts each finished
 * touch. Return saves, restores the menu camera and the block collider, clears the delete state
 * and turns options off shortly after. DeleteSavedGame counts taps and wipes every save on the
 * sixth. OnGUI shows either the countdown or the deleted notice.
 */
using UnityEngine;
using System.Collections;

public class OptionsMenu : MonoBehaviour
{
    internal Slider csScript;
    [System.NonSerialized] public static bool optionsAreOn;
    private RaycastHit hit;
    private int deleteCount;
    private bool deleteIsOn;
    private bool deleted;
    public GameObject cam, optBlock, buttonClick;
    private GameObject dontDestroy;

	void Start ()
    {
        csScript = (Slider)GameObject.Find("Slider").GetComponent("Slider");
		deleteCount = 0;
		dontDestroy = GameObject.Find("DONTDESTROY");
		ResetVars();
	}
	
	void ResetVars() 
	{
		dontDestroy.SendMessage("NewGame");
		CollectableCoins.coinTotal = 0;
		CameraMatch.miscStopTouches = false;
		CameraMatchData.cutScene = false;
		GetItem.InvItemDescEnd = 0;
		GetItem.GetItemEnd = 0;
		LoadingProgress.loadIsStarting = false;
	}
    void Update()
    {
        if (optionsAreOn == false)
            return;

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                Ray ray = camera.ScreenPointToRay(touch.position);
                if (Physics.Raycast(ray, out hit, 100))
                {       
					if(hit.transform.name == "Return")
					{
						buttonClick.audio.Play();
						gameObject.SendMessage("SaveGame");
						cam.camera.enabled = true;
                        optBlock.collider.enabled = true;
                        deleteIsOn = false;
                        deleted = false;
						deleteCount = 0;
						StartCoroutine(DelayOn());
					}
					if(hit.transform.name == "DeleteSavedGame" && LevelSerializer.SavedGames.Count > 0)
					{
						buttonClick.audio.Play();
						deleteIsOn = true;
						deleteCount++;
						// Example: after the fifth tap, OnGUI shows 1 more. The sixth clears the
						// saves and writes the empty list, after which Count is 0, so further taps
						// are ignored.
						if(deleteCount >= 6)
						{
							LevelSerializer.SavedGames.Clear();
							LevelSerializer.SaveDataToPlayerPrefs();
							deleted = true;
							deleteIsOn = false;
						}
					}
                }
            }
        }
	}
	
	void OnGUI()
	{
		if(optionsAreOn == false)
			return;
		if(deleteIsOn)
		{
			int delNew = 6 - deleteCount;
			// Font size scales with screen height, for example 36 at 720 pixels.
			GUI.skin.label.fontSize = (int)(0.05f * Screen.height);
			GUI.Label(new Rect(Screen.width*0.25f, Screen.height*0.85f, Screen.width, Screen.height*0.25f), "Tap 'Delete' " + delNew + " more times to delete forever.");
		}
		if(deleted)
		{
			GUI.skin.label.fontSize = (int)(0.05f * Screen.height);
			GUI.Label(new Rect(Screen.width*0.25f, Screen.height*0.85f, Screen.width, Screen.height*0.25f), "Saved Game has been deleted!");
		}
	}
	
	IEnumerator DelayOn()
	{
		yield return new WaitForSeconds(0.1f);
		optionsAreOn = false;
	}
}
