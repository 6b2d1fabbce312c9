/*
 * Runs a scripted follow-up once a conversation is done, choosing the branch by the name this
 * GameObject had when Start ran. The branches chain actions with timed waits. Actions include
 * reopening a question menu on the same object, moving or activating the two inspector objects,
 * fading the main camera, loading levels through the LoadLevel object, toggling colliders and
 * driving Animator flags. Several branches use the static flag CameraMatch.miscStopTouches: one
 * sets it to block touches, and two clear it at the end of their sequences. WaitTimer is a
 * separate coroutine that marks the component busy for a given time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class af : MonoBehaviour
{
    private string thisGO;

    private bool imBusy;

    [NonSerialized]
    public static bool startDiversion;

    public GameObject setActiveRecur;

    public GameObject setActiveRecurToo;

    public AudioClip fxSound;

    public virtual void Start()
    {
        // The name is cached once, so renaming the object later does not change which branch runs.
        thisGO = gameObject.name;
    }

    public virtual IEnumerator ConvoDoSomething()
    {
        // Names are compared exactly and case-sensitively, and the first match wins. A name with
        // no branch does nothing.
        string key = thisGO;
        if (key == "ConvoLucyBook")
        {
            yield return new WaitForSeconds(3);
            // Passes setActiveRecurToo as the StartMove argument, so both inspector references
            // must be assigned for this branch.
            setActiveRecur.SendMessage("StartMove", setActiveRecurToo);
            yield break;
        }
        if (key == "ConvoSeenAu2")
        {
            yield return new WaitForSeconds(3);
            // GameObject.Find returns only active objects, so "Cat" must be active when the 3 s
            // wait ends.
            GameObject.Find("Cat").SendMessage("StartMove", setActiveRecurToo);
            setActiveRecur.SetActive(true);
            yield break;
        }
        if (key == "BookTornPage")
        {
            yield return new WaitForSeconds(3);
            setActiveRecur.SendMessage("StartMove", setActiveRecurToo);
            yield break;
        }
        if (key == "ConvoExitBlackMadlyn")
        {
            // Leaves the camera match at once, then starts the move after the 3 s wait.
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            yield return new WaitForSeconds(3);
            setActiveRecur.SendMessage("StartMove", setActiveRecurToo);
            yield break;
        }
        if (key == "ConvoOpeningWR1")
        {
            setActiveRecur.SendMessage("StartMove", setActiveRecurToo);
            yield break;
        }
        if (key == "ConvoOpeningWR2")
        {
            setActiveRecur.SendMessage("StartMove", setActiveRecurToo);
            yield break;
        }
        if (key == "ConvoOpeningWR3")
        {
            setActiveRecur.SendMessage("StartMove", setActiveRecurToo);
            yield break;
        }
        if (key == "A_Lucy2")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Todd2")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Franklin2")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Madlyn2")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "TornPage")
        {
            setActiveRecur.SetActive(true);
            setActiveRecurToo.SetActive(true);
            yield break;
        }
        if (key == "ConvoGoToWhiteRoom")
        {
            // Starts the music fade and a screen fade, then requests the WhiteRoom2 level load
            // without waiting.
            VolumeFadeOut.fadeOutMusic = true;
            ((Camera)Camera.main).SendMessage("fadeOut");
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "WhiteRoom2");
            yield break;
        }
        if (key == "ConvoOfficerHouse")
        {
            ((TwoConvosHouse)GameObject.Find("Directional light").GetComponent(typeof(TwoConvosHouse))).convoOfficer = true;
            if (((TwoConvosHouse)GameObject.Find("Directional light").GetComponent(typeof(TwoConvosHouse))).convoLucy)
            {
                // While the screen is dark, the blocker is removed and both characters are hidden.
                // After the fade-in and 0.6 s, the ConvoAlone conversation starts.
                GameObject.Find("TalkToOfficerBlocker").SetActive(false);
                ((Camera)Camera.main).SendMessage("fadeOut");
                yield return new WaitForSeconds(1);
                GameObject.Find("Lucy").SetActive(false);
                GameObject.Find("Officer").SetActive(false);
                ((Camera)Camera.main).SendMessage("fadeIn");
                yield return new WaitForSeconds(0.6f);
                ((Conversation)GameObject.Find("ConvoAlone").GetComponent(typeof(Conversation))).startConvo = true;
            }
            yield break;
        }
        if (key == "ConvoLucyHouse")
        {
            ((TwoConvosHouse)GameObject.Find("Directional light").GetComponent(typeof(TwoConvosHouse))).convoLucy = true;
            if (((TwoConvosHouse)GameObject.Find("Directional light").GetComponent(typeof(TwoConvosHouse))).convoOfficer)
            {
                GameObject.Find("TalkToOfficerBlocker").SetActive(false);
                ((Camera)Camera.main).SendMessage("fadeOut");
                yield return new WaitForSeconds(1);
                GameObject.Find("Lucy").SetActive(false);
                GameObject.Find("Officer").SetActive(false);
                ((Camera)Camera.main).SendMessage("fadeIn");
                yield return new WaitForSeconds(0.6f);
                ((Conversation)GameObject.Find("ConvoAlone").GetComponent(typeof(Conversation))).startConvo = true;
            }
            yield break;
        }
        if (key == "ConvoVisitBertrand")
        {
            VolumeFadeOut.fadeOutMusic = true;
            ((Camera)Camera.main).SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "HouseNightCutscene");
            // The wait after the load request only delays the end of the coroutine.
            yield return new WaitForSeconds(1);
            yield break;
        }
        if (key == "ConvoLucyChurch")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "ConvoOpeningHouse")
        {
            ((Camera)Camera.main).SendMessage("fadeOut");
            yield return new WaitForSeconds(1);
            // The characters are hidden 1 s into the fade-out, so their removal happens while the
            // screen is dark.
            GameObject.Find("Todd").SetActive(false);
            GameObject.Find("Franklin").SetActive(false);
            ((Camera)Camera.main).SendMessage("fadeIn");
            yield break;
        }
        if (key == "ConvoExitBlackPerson")
        {
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            ((CameraMatchData)GameObject.Find("TargetExit").GetComponent(typeof(CameraMatchData))).focusCamera = true;
            setActiveRecur.SendMessage("StartMove", setActiveRecurToo);
            yield break;
        }
        if (key == "ConvoNoCoins")
        {
            // Re-enables the fountain's collider 0.3 s after the conversation.
            yield return new WaitForSeconds(0.3f);
            GameObject.Find("Fountain").collider.enabled = true;
            yield break;
        }
        if (key == "Fountain")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Lucy")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Officer")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Todd")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Franklin")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Marcus")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "A_Madlyn")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "Convo_Opening")
        {
            // Blocks touches through the static flag. Of the branches here, only MarcusDead and
            // MarcusMurder clear it. After a 0.01 s wait, the camera GUI is hidden and the two
            // inspector objects swap active states.
            CameraMatch.miscStopTouches = true;
            yield return new WaitForSeconds(0.01f);
            GameObject.Find("Camera").SendMessage("GUIOff");
            setActiveRecurToo.SetActive(false);
            setActiveRecur.SetActive(true);
            yield break;
        }
        if (key == "ConvoNecklace")
        {
            // Plays the clip on this object's AudioSource, which must exist. It then moves the
            // collider from Marcus to Marcus2, so later taps reach Marcus2.
            gameObject.audio.PlayOneShot(fxSound);
            GameObject.Find("Marcus2").collider.enabled = true;
            GameObject.Find("Marcus").collider.enabled = false;
            yield break;
        }
        if (key == "ConvoFinal")
        {
            // Holds for 26.5 s before fading and loading Credits.
            yield return new WaitForSeconds(26.5f);
            ((Camera)Camera.main).SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "Credits");
            yield return new WaitForSeconds(1);
            yield break;
        }
        if (key == "MarcusDead")
        {
            // The timeline runs: exit the camera match and focus on the officer, 1.4 s later raise
            // GunInOut, 7 s later lower it, 16.5 s later exit the camera match again, then 1 s
            // later restore touches. That is 25.9 s in total.
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            ((CameraMatchData)GameObject.Find("CutToOfficer").GetComponent(typeof(CameraMatchData))).focusCamera = true;
            yield return new WaitForSeconds(1.4f);
            ((Animator)GameObject.Find("Officer").GetComponent(typeof(Animator))).SetBool("GunInOut", true);
            yield return new WaitForSeconds(7);
            ((Animator)GameObject.Find("Officer").GetComponent(typeof(Animator))).SetBool("GunInOut", false);
            yield return new WaitForSeconds(16.5f);
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            yield return new WaitForSeconds(1);
            CameraMatch.miscStopTouches = false;
            // Deactivating this object is the last step, since a deactivated object stops the
            // coroutines running on it.
            gameObject.SetActive(false);
            yield break;
        }
        if (key == "ConvoBertrandAtHouseOpening")
        {
            VolumeFadeOut.fadeOutMusic = true;
            ((Camera)Camera.main).SendMessage("fadeOut");
            // Uses LoadLevelMenu rather than LoadLevelA for the Graveyard load.
            GameObject.Find("LoadLevel").SendMessage("LoadLevelMenu", "Graveyard");
            yield return new WaitForSeconds(1);
            yield break;
        }
        if (key == "ConvoBertrandAtHouse")
        {
            ((Camera)Camera.main).SendMessage("fadeOut");
            // The blocker is deactivated at once. Bertrand is hidden only after the 1 s wait and
            // the start of the fade-in.
            GameObject.Find("TalkToBertrandBlocker").SetActive(false);
            yield return new WaitForSeconds(1);
            ((Camera)Camera.main).SendMessage("fadeIn");
            GameObject.Find("Bertrand").SetActive(false);
            yield break;
        }
        if (key == "ConvoEntrance")
        {
            ((Camera)Camera.main).SendMessage("fadeOut");
            yield return new WaitForSeconds(1);
            GameObject.Find("Todd").SetActive(false);
            ((Camera)Camera.main).SendMessage("fadeIn");
            // Deactivated last, after the fade-in has been requested, for the same coroutine
            // reason as in MarcusDead.
            gameObject.SetActive(false);
            yield break;
        }
        if (key == "MadlynSlingshotConvo")
        {
            gameObject.audio.PlayOneShot(fxSound);
            GameObject.Find("ExitBlocked").collider.enabled = false;
            GameObject.Find("ExitUnBlocked").collider.enabled = true;
            yield break;
        }
        if (key == "OfficerEv3")
        {
            VolumeFadeOut.fadeOutMusic = true;
            ((Camera)Camera.main).SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "WhiteRoom1");
            yield break;
        }
        if (key == "OfficerEv4")
        {
            // Adds "Slingshot" to the inventory, plays the clip, and retags the Officer object as
            // "Egg".
            GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "Slingshot");
            gameObject.audio.PlayOneShot(fxSound);
            GameObject.Find("Officer").tag = "Egg";
            yield break;
        }
        if (key == "Gold")
        {
            // Activates setActiveRecur after 2 s, then plays the ShovelHit AudioSource 1 s later.
            yield return new WaitForSeconds(2);
            setActiveRecur.SetActive(true);
            yield return new WaitForSeconds(1);
            GameObject.Find("ShovelHit").audio.Play();
            yield break;
        }
        if (key == "Paper")
        {
            GameObject.Find("Skeleton").collider.enabled = true;
            yield break;
        }
        if (key == "FlagPuzzleConvo")
        {
            ((CameraMatchData)gameObject.GetComponent(typeof(CameraMatchData))).focusCamera = true;
            GameObject.Find("FlagPuzzle").collider.enabled = false;
            DoSomethingScript.puzzleZoom = "FlagPuzzle";
            FlagMover.flagsMovable = true;
            yield return new WaitForSeconds(3);
            gameObject.SetActive(false);
            yield break;
        }
        if (key == "ConvoPaper")
        {
            // Find returns null for an absent or inactive object, so the collider is enabled only
            // when the paper is found.
            if (GameObject.Find("PuzzlePaperNoLight"))
                    GameObject.Find("PuzzlePaperNoLight").collider.enabled = true;
            setActiveRecur.SetActive(true);
            yield break;
        }
        if (key == "MarcusMurder")
        {
            // Bertrand is looked up once and reused by all the Animator calls. He is deactivated
            // partway through, after which Find would no longer return him.
            GameObject bertrand = GameObject.Find("Bertrand");
            ((Animator)bertrand.GetComponent(typeof(Animator))).SetBool("Aiming", true);
            // Aims for 2.5 s, then shoots: the clip plays, Marcus's Dead flag is set, and the clip
            // plays again 0.25 s later. Bertrand is hidden 2 s after that, and 2 s later the
            // screen fades out.
            yield return new WaitForSeconds(2.5f);
            ((Animator)bertrand.GetComponent(typeof(Animator))).SetBool("Aiming", false);
            ((Animator)bertrand.GetComponent(typeof(Animator))).SetBool("Shooting", true);
            gameObject.audio.PlayOneShot(fxSound);
            ((Animator)GameObject.Find("Marcus").GetComponent(typeof(Animator))).SetBool("Dead", true);
            yield return new WaitForSeconds(0.25f);
            gameObject.audio.PlayOneShot(fxSound);
            yield return new WaitForSeconds(2);
            bertrand.SetActive(false);
            yield return new WaitForSeconds(2);
            ((Camera)Camera.main).SendMessage("fadeOut");
            yield return new WaitForSeconds(1);
            // During the 1 s of darkness, the branch leaves the camera match, enables the library
            // door if found and starts fading in. It then starts the MarcusMurderPt2 conversation,
            // hides the keyhole target and Marcus, and activates setActiveRecur.
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            if (GameObject.Find("LibraryDoorPt2"))
                    GameObject.Find("LibraryDoorPt2").collider.enabled = true;
            ((Camera)Camera.main).SendMessage("fadeIn");
            ((Conversation)GameObject.Find("MarcusMurderPt2").GetComponent(typeof(Conversation))).startConvo = true;
            GameObject.Find("LookingThroughKeyHoleTarget").SetActive(false);
            GameObject.Find("Marcus").SetActive(false);
            setActiveRecur.SetActive(true);
            yield return new WaitForSeconds(1);
            // Touches are unblocked 1 s after the second conversation has started.
            CameraMatch.miscStopTouches = false;
            yield break;
        }
        if (key == "MadlynCell2")
        {
            ((Camera)Camera.main).SendMessage("fadeOut");
            // The clip plays on the Camera object's AudioSource while the screen fades, and Madlyn
            // is hidden after 1 s.
            GameObject.Find("Camera").audio.PlayOneShot(fxSound);
            yield return new WaitForSeconds(1);
            GameObject.Find("Madlyn").SetActive(false);
            ((Camera)Camera.main).SendMessage("fadeIn");
            yield break;
        }
        if (key == "Marcus2")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "Marcus")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "Todd")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "Franklin")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "Franklin2")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "Madlyn")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
        if (key == "Officer")
        {
            gameObject.SendMessage("TurnOnQuestions");
            yield break;
        }
    }

    /// <summary>
    /// Keeps imBusy true for waitTime seconds. A call with zero or a negative time still waits
    /// about one frame before clearing it.
    /// </summary>
    public virtual IEnumerator WaitTimer(float waitTime)
    {
        imBusy = true;
        yield return new WaitForSeconds(waitTime);
        imBusy = false;
    }

    public virtual void Main()
    {
    }
}
