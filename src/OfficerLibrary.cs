/*
 * Once a level has stopped deserializing, switches off the Officer object on the first such frame
 * unless officerShouldBeActive is set.
 */
using UnityEngine;

public class OfficerLibrary : MonoBehaviour
{
	public bool officerShouldBeActive;
	private bool doneLoading;
	
    void Start()
	{
		doneLoading = false;
	}
	
    void Update()
	{
		if(LevelSerializer.IsDeserializing)
			return;
		
		if(doneLoading)
			return;
		
		doneLoading = true;
		if(officerShouldBeActive == false)
			GameObject.Find("Officer").SetActive(false);
	}
	
	void OfficerShouldBeActive () {officerShouldBeActive = true;}
}
