/*
 * Closes the running conversation in two ways: a finished touch on this object's GUI texture, or a
 * call to EndConvo. Both set ConvoBridge.convoExit, lift Conversation.freezeDuring, reactivate the
 * joystick object and send GUIOn to the Camera object. They also start KillDelay, which clears
 * Conversation.theresAConvoOn 0.1 s later. Start must run first, because both paths use the
 * objects it finds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ConvoExit : MonoBehaviour
{
    internal GameObject joysticks;

    internal GameObject cameraMatch;

    public virtual void Start()
    {
        joysticks = GameObject.Find("Dual Joysticks");
        cameraMatch = GameObject.Find("Camera");
    }

    public virtual void Update()
    {
        int num = Input.touchCount;
        if (0 < num)
        {
            if (((GUITexture)guiTexture).enabled)
            {
                // Only the first touch is checked, so a release by a second finger over the
                // texture is ignored.
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Ended && ((GUIElement)guiTexture).HitTest(touch.position))
                {
                    ConvoBridge.convoExit = true;
                    Conversation.freezeDuring = false;
                    joysticks.SetActive(true);
                    StartCoroutine(KillDelay());
                    cameraMatch.SendMessage("GUIOn");
                }
            }
        }
    }

    public virtual IEnumerator KillDelay()
    {
        yield return new WaitForSeconds(0.1f);
        Conversation.theresAConvoOn = false;
    }

    public virtual void EndConvo()
    {
        ConvoBridge.convoExit = true;
        Conversation.freezeDuring = false;
        joysticks.SetActive(true);
        StartCoroutine(KillDelay());
        cameraMatch.SendMessage("GUIOn");
    }

    public virtual void Main()
    {
    }
}
