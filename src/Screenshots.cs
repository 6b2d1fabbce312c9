/*
 * While takeThatShot is set, captures one Screenshot.png at four times the screen resolution, then
 * clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Screenshots : MonoBehaviour
{
	public bool takeThatShot;

	public Screenshots()
	{
	}

	public virtual void Update()
	{
		if (takeThatShot)
		{
			takeThatShot = false;
			print(Application.persistentDataPath);
			Application.CaptureScreenshot("Screenshot.png", 4);
		}
	}
}
