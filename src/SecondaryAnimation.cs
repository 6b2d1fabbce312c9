/*
 * Plays the default animation of secondaryAni whenever SecondaryAnimationStart is called.
 */
using System;
using UnityEngine;

[Serializable]
public class SecondaryAnimation : MonoBehaviour
{
	public GameObject secondaryAni;

	public SecondaryAnimation()
	{
	}

	public virtual void SecondaryAnimationStart()
	{
		secondaryAni.animation.Play();
	}
}
