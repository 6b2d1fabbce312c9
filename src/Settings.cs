/*
 * Caps the frame rate at 60 on Awake; Update does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Settings : MonoBehaviour
{
	public Settings()
	{
	}

	public virtual void Awake()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void Update()
	{
	}
}
