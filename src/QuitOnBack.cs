using UnityEngine;

public class QuitOnBack : MonoBehaviour
{
	void Start()
	{
		

	}

	// Update is called once per frame
	void Update()
	{
		// On Android the back button shows up as Escape.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
