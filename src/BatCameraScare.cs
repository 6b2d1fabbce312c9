/*
 * Runs a timed scare sequence once on Start. It blocks touches, opens the door, shows the flame,
 * and flashes the bats with sound. It then re-enables the camera on the object named Camera,
 * allows touches again and deactivates itself.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class BatCameraScare : MonoBehaviour
{
    public GameObject bats;

    public GameObject flame;

    public BatCameraScare()
    {
    }

    public virtual void Start()
    {
        StartCoroutine(BatAttack());
    }

    public virtual IEnumerator BatAttack()
    {
        // Stays true for about 7.53 seconds (1.3+1.4+1.5+1.3333+2.0) until it is reset at the end
        // of the sequence.
        CameraMatch.miscStopTouches = true;
        yield return new WaitForSeconds(1.3f);
        GameObject.Find("WoodenDoor").animation.Play();
        yield return new WaitForSeconds(1.4f);
        flame.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        bats.SetActive(true);
        audio.Play();
        yield return new WaitForSeconds(1.3333f);
        bats.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("Camera").camera.enabled = true;
        CameraMatch.miscStopTouches = false;
        gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
