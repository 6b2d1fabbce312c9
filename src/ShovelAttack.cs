/*
 * On start, waits half a second, shows franklin, then waits 0.8 seconds more before fading the
 * music and this object, leaving the zoomed view and loading WhiteRoom4.
 */
using System;
using UnityEngine;

[Serializable]
public class ShovelAttack : MonoBehaviour
{
	public GameObject franklin;

	public ShovelAttack()
	{
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(Attack());
	}

	public virtual System.Collections.IEnumerator Attack()
	{
		{
			yield return new WaitForSeconds(0.5f);
			franklin.SetActive(true);
			yield return new WaitForSeconds(0.8f);
			VolumeFadeOut.fadeOutMusic = true;
			gameObject.SendMessage("fadeOut");
			GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
			GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "WhiteRoom4");
		}
	}
}
