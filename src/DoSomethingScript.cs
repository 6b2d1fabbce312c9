/*
 * Runs a scripted reaction for a scene object, chosen by that object's name. Start caches the
 * GameObject name, and the coroutine DoSomething compares it against a long chain of literal names
 * and runs only the first branch that matches. Branches change the scene by toggling the three
 * inspector-assigned objects, switching colliders, setting flags on Conversation and
 * CameraMatchData components, sending messages by name to objects located with GameObject.Find,
 * and bumping static counters held by other classes. Many branches are timed with WaitForSeconds,
 * so DoSomething has effect only when run through StartCoroutine, and Start must have run first or
 * no branch matches.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DoSomethingScript : MonoBehaviour
{
    /// <summary>
    /// Host object's name, captured once in Start; it alone selects the branch in DoSomething, so
    /// renaming the object in the scene changes which reaction runs, or leaves none.
    /// </summary>
    private string thisGO;

    /// <summary>
    /// General-purpose target whose role depends on the branch: it is shown, hidden, animated,
    /// played or has its collider switched. It must be assigned for every host name whose branch
    /// uses it.
    /// </summary>
    public GameObject setActiveRec;

    /// <summary>
    /// Second general target; the Au branch also needs a TextMesh on it, and the BLACKWire branch
    /// hides it.
    /// </summary>
    public GameObject setActiveRecToo;

    /// <summary>
    /// Third general target; in the four evidence branches it is shown only when the shared
    /// evidence count reaches exactly 4.
    /// </summary>
    public GameObject setActiveRecThree;

    /// <summary>
    /// Clip played with PlayOneShot by the coin and trunk branches, so those hosts also need an
    /// AudioSource.
    /// </summary>
    public AudioClip fxSound;

    /// <summary>
    /// Static, so one value is shared by every instance. It starts empty, and branches that open a
    /// zoomed puzzle view overwrite it with a label such as "Poem" or "Lockpick"; nothing in this
    /// class clears it.
    /// </summary>
    [NonSerialized]
    public static string puzzleZoom = string.Empty;

    /// <summary>
    /// The name is read once, so a rename at runtime after Start is not seen by DoSomething.
    /// </summary>
    public virtual void Start()
    {
        thisGO = gameObject.name;
    }

    /// <summary>
    /// Branches with no yield finish on the first step of the coroutine, in the same frame. Timed
    /// branches keep running across frames, and a second start on the same object runs beside the
    /// first rather than replacing it.
    /// </summary>
    public virtual IEnumerator DoSomething()
    {
        // String == here is ordinal and case-sensitive; a name not listed in the chain runs
        // nothing and the coroutine ends at once.
        string text = thisGO;
        if (text == "BookTornPage")
        {
            // Hiding the page and removing its collider takes it out of the scene before the item
            // is recorded through InventoryCamera's AddToInventory message and the host's own
            // Conversation is started.
            collider.enabled = false;
            renderer.enabled = false;
            GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "BookTornPage");
            (GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            renderer.enabled = false;
        }
        else if (text == "Au")
        {
            // The collider goes off first so this sequence cannot be triggered again while it
            // runs. Timeline: 2 s shows setActiveRec, 4 s starts the ConvoSeenAu conversation,
            // 12.5 s begins the text flicker, 13.7 s ends it, 15.7 s starts ConvoSeenAu2, and 23.7
            // s exits the camera match.
            collider.enabled = false;
            renderer.enabled = true;
            (GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            yield return new WaitForSeconds(2f);setActiveRec.SetActive(true);
            yield return new WaitForSeconds(2f);(GameObject.Find("ConvoSeenAu").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            // Five assignments 0.3 s apart alternate both TextMesh labels between a long and a
            // short form (long, short, long, short, long), so the labels rest on the long form
            // after 1.2 s.
            yield return new WaitForSeconds(8.5f);(setActiveRecToo.GetComponent(typeof(TextMesh)) as TextMesh).text = "79th";
            (setActiveRecThree.GetComponent(typeof(TextMesh)) as TextMesh).text = "Augustin";
            yield return new WaitForSeconds(0.3f);(setActiveRecToo.GetComponent(typeof(TextMesh)) as TextMesh).text = "79";
            (setActiveRecThree.GetComponent(typeof(TextMesh)) as TextMesh).text = "Au";
            yield return new WaitForSeconds(0.3f);(setActiveRecToo.GetComponent(typeof(TextMesh)) as TextMesh).text = "79th";
            (setActiveRecThree.GetComponent(typeof(TextMesh)) as TextMesh).text = "Augustin";
            yield return new WaitForSeconds(0.3f);(setActiveRecToo.GetComponent(typeof(TextMesh)) as TextMesh).text = "79";
            (setActiveRecThree.GetComponent(typeof(TextMesh)) as TextMesh).text = "Au";
            yield return new WaitForSeconds(0.3f);(setActiveRecToo.GetComponent(typeof(TextMesh)) as TextMesh).text = "79th";
            (setActiveRecThree.GetComponent(typeof(TextMesh)) as TextMesh).text = "Augustin";
            yield return new WaitForSeconds(2f);(GameObject.Find("ConvoSeenAu2").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            // Sending ExitCameraMatch to PuzzleZoomGUIx ends the focused camera view opened at the
            // top of this branch.
            yield return new WaitForSeconds(8f);GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
        }
        else if (text == "Lucy")
        {
            (GameObject.Find("ConvoLucyBook").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            // The conversation flag is set before setActiveRec is shown; both happen in the same
            // frame.
            setActiveRec.SetActive(true);
        }
        else if (text == "BLACKBucket")
        {
            // GameObject.Find only finds active objects, so BLACKPerson and the named conversation
            // and target objects must still be active when these lookups run.
            setActiveRecThree.SetActive(true);
            setActiveRecToo.SetActive(true);
            (GameObject.Find("ConvoExitBlackMadlyn").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            (GameObject.Find("TargetLookAtShadow").GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // BLACKPerson is located and hidden before the host deactivates itself; everything in
            // this branch runs in one frame.
            GameObject.Find("BLACKPerson").SetActive(false);
            setActiveRec.SetActive(true);
            // Deactivating the host stops coroutines running on it, but no yield follows, so the
            // branch has already done all its work.
            gameObject.SetActive(false);
        }
        else if (text == "BLACKTornCloth")
        {
            // Shared counter for the four evidence branches (torn cloth, wire, cellophane,
            // flashlight). Pieces may be collected in any order, counting 1, 2, 3, 4, and only the
            // one that makes it exactly 4 opens the exit by showing setActiveRecThree, hiding
            // ExitBlocker and sending Mady to WhiteRoomEvidence. Each piece then removes itself,
            // so it is counted once.
            WhiteRoomEvidence.evidenceCount++;
            if (WhiteRoomEvidence.evidenceCount == 4)
            {
                setActiveRecThree.SetActive(true);
                GameObject.Find("ExitBlocker").SetActive(false);
                GameObject.Find("WhiteRoomEvidence").SendMessage("Mady");
            }
            // Moving the cloth far off instead of deactivating it leaves the object active and
            // still findable by name.
            gameObject.transform.position = new Vector3(-300f, -300f, -300f);
        }
        else if (text == "BLACKWire")
        {
            WhiteRoomEvidence.evidenceCount++;
            setActiveRec.SetActive(true);
            // The wire piece also hides setActiveRecToo; the other evidence branches leave it
            // alone.
            setActiveRecToo.SetActive(false);
            if (WhiteRoomEvidence.evidenceCount == 4)
            {
                setActiveRecThree.SetActive(true);
                GameObject.Find("ExitBlocker").SetActive(false);
                GameObject.Find("WhiteRoomEvidence").SendMessage("Mady");
            }
            gameObject.SetActive(false);
        }
        else if (text == "BLACKBlueCellophane")
        {
            // Same counting rule as the torn cloth; this piece shows setActiveRec before the
            // check.
            WhiteRoomEvidence.evidenceCount++;
            setActiveRec.SetActive(true);
            if (WhiteRoomEvidence.evidenceCount == 4)
            {
                setActiveRecThree.SetActive(true);
                GameObject.Find("ExitBlocker").SetActive(false);
                GameObject.Find("WhiteRoomEvidence").SendMessage("Mady");
            }
            gameObject.SetActive(false);
        }
        else if (text == "BLACKFlashlight")
        {
            // Same counting rule; the host deactivates after the check, so the piece cannot be
            // counted again.
            WhiteRoomEvidence.evidenceCount++;
            setActiveRec.SetActive(true);
            if (WhiteRoomEvidence.evidenceCount == 4)
            {
                setActiveRecThree.SetActive(true);
                GameObject.Find("ExitBlocker").SetActive(false);
                GameObject.Find("WhiteRoomEvidence").SendMessage("Mady");
            }
            gameObject.SetActive(false);
        }
        else if (text == "Fountain")
        {
            // Starts the conversation stored on the host itself, so the host needs a Conversation
            // component.
            var convo = gameObject.GetComponent(typeof(Conversation)) as Conversation;
            convo.startConvo = true;
        }
        else if (text == "ExitForest")
        {
            // Scene-change pattern, also used by GraveCaveEnter, Basement, ExitUnBlocked,
            // DoorExitChurchPt2, Entrance and FanMissingBlades: fade the main camera, ask the
            // LoadLevel object to load the named scene, then wait 1 s with nothing after the wait.
            // Some of these branches first set VolumeFadeOut.fadeOutMusic.
            Camera.main.SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "GraveyardPt2");
            yield return new WaitForSeconds(1f);
        }
        else if (text == "FlashlightObject")
        {
            setActiveRec.SetActive(true);
            // setActiveRec needs an AudioSource; it is activated first so its sound plays from an
            // active object.
            setActiveRec.audio.Play();
            // DarknessBlocker must still be active here, or Find returns null.
            GameObject.Find("DarknessBlocker").SetActive(false);
            gameObject.SetActive(false);
        }
        else if (text == "TornPage")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The collider goes off at once so the page is not used twice. Timeline: 1 s starts
            // the conversation and turns off LampCage's light, 30.5 s switches to the attack
            // camera, 30.6 s shows setActiveRec, 37 s hides it, 39 s shows setActiveRecToo, 40.5 s
            // plays the two sounds, 41.6 s shows setActiveRecThree, 41.7 s hides setActiveRecToo,
            // and 45.2 s restores the scene.
            gameObject.collider.enabled = false;
            yield return new WaitForSeconds(1f);
            (gameObject.GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            GameObject.Find("LampCage").light.enabled = false;
            // Rendering moves from Camera to AttackCamera and the flashlight light is swapped for
            // AttackFlashlight in the same frame as the twig sound.
            yield return new WaitForSeconds(29.5f);GameObject.Find("TwigSnap").audio.Play();
            GameObject.Find("AttackFlashlight").light.enabled = true;
            GameObject.Find("Flashlight").light.enabled = false;
            GameObject.Find("AttackCamera").camera.enabled = true;
            GameObject.Find("Camera").camera.enabled = false;
            GameObject.Find("AttackCamera").animation.Play();
            yield return new WaitForSeconds(0.1f);setActiveRec.SetActive(true);
            yield return new WaitForSeconds(6.4f);setActiveRec.SetActive(false);
            yield return new WaitForSeconds(2f);setActiveRecToo.SetActive(true);
            yield return new WaitForSeconds(1.5f);GameObject.Find("Scare").audio.Play();
            GameObject.Find("EvilLaugh").audio.Play();
            yield return new WaitForSeconds(1.1f);setActiveRecThree.SetActive(true);
            yield return new WaitForSeconds(0.1f);setActiveRecToo.SetActive(false);
            yield return new WaitForSeconds(3.5f);setActiveRec.SetActive(false);
            // Restore step: the camera match is exited, the main Camera and both lights come back,
            // and the ExitForest collider is enabled, so the forest exit becomes usable only when
            // this sequence has run to its end.
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            GameObject.Find("Camera").camera.enabled = true;
            // After this, GameObject.Find("AttackCamera") returns null, because Find skips
            // inactive objects.
            GameObject.Find("AttackCamera").SetActive(false);
            GameObject.Find("Flashlight").light.enabled = true;
            GameObject.Find("LampCage").light.enabled = true;
            GameObject.Find("ExitForest").collider.enabled = true;
        }
        else if (text == "CollectableCoin")
        {
            (gameObject.GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            // The coin sound plays on the host's own AudioSource. Moving the coin out of the way
            // rather than deactivating it keeps that source active, so the clip is not cut off.
            gameObject.audio.PlayOneShot(fxSound);
            // Static running total; UpdateCoinCount is sent after the increment so the icon shows
            // the new value.
            CollectableCoins.coinTotal++;
            GameObject.Find("CollectableCoinIcon").SendMessage("UpdateCoinCount");
            gameObject.transform.position = new Vector3(-300f, -300f, -300f);
        }
        else if (text == "kon01")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
        }
        else if (text == "Marcus")
        {
            (GameObject.Find("ConvoNecklace").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
        }
        else if (text == "TrunkOpeningForCrowbar")
        {
            // The GUI is hidden and the static Conversation.theresAConvoOn is held true from 0 s
            // to 6 s, which any script reading the flag sees as a conversation in progress. The
            // sound plays at 4 s and the inventory GUI returns at 7 s.
            GameObject.Find("Camera").SendMessage("GUIOff");
            collider.enabled = false;
            setActiveRec.SetActive(true);
            Conversation.theresAConvoOn = true;
            yield return new WaitForSeconds(4f);
            gameObject.audio.PlayOneShot(fxSound);
            yield return new WaitForSeconds(2f);
            Conversation.theresAConvoOn = false;
            yield return new WaitForSeconds(1f);
            GameObject.Find("Camera").SendMessage("GUIInvOn");
        }
        else if (text == "MarcusDead")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The collider goes off first. The conversation starts at 1.5 s. At 3.5 s setActiveRec
            // is shown, OfficerShouldBeActive is sent, and the DoorExitChurchPt2 collider is
            // enabled, which opens the route to that name's scene-change branch below.
            gameObject.collider.enabled = false;
            yield return new WaitForSeconds(1.5f);
            (gameObject.GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            yield return new WaitForSeconds(2f);setActiveRec.SetActive(true);
            GameObject.Find("OfficerControl").SendMessage("OfficerShouldBeActive");
            GameObject.Find("DoorExitChurchPt2").collider.enabled = true;
        }
        else if (text == "Outside")
        {
            // The main Camera stays disabled for the whole branch. EndGrapple_Ani plays at 3.5 s,
            // the trunk interior is hidden at 5.5 s, and both animated objects are hidden at 7.5
            // s.
            GameObject.Find("Camera").camera.enabled = false;
            setActiveRec.SetActive(true);
            yield return new WaitForSeconds(3.5f);
            GameObject.Find("EndGrapple_Ani").animation.Play();
            yield return new WaitForSeconds(2f);
            GameObject.Find("TrunkInteriorRendering").SetActive(false);
            yield return new WaitForSeconds(2f);
            GameObject.Find("EndGrapple_Ani").SetActive(false);
            GameObject.Find("Knife1_Ani").SetActive(false);
        }
        else if (text == "LeftLock")
        {
            // Shared key counter for both lock branches. Whichever lock is used first only raises
            // keyNum from 0 to 1. The next use of either lock sees a nonzero value and opens the
            // case; for example, LeftLock then RightLock gives 0 to 1, then the opening sequence.
            if (CaseKeys.keyNum == 0)
            {
                CaseKeys.keyNum++;
            }
            else
            {
                (GameObject.Find("ConvoLetter").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
                // The rotaters are looked up before the wait so they are found while still active,
                // and are reused after it.
                GameObject lockRotater1 = GameObject.Find("LockRotater1");
                GameObject lockRotater2 = GameObject.Find("LockRotater2");
                yield return new WaitForSeconds(1.1f);
                // Reparenting the keys to the rotaters makes each key follow its rotater's
                // animated transform.
                GameObject.Find("CaseKey1_Ani").transform.parent = lockRotater1.transform;
                GameObject.Find("CaseKey2_Ani").transform.parent = lockRotater2.transform;
                lockRotater1.animation.Play();
                lockRotater2.animation.Play();
                yield return new WaitForSeconds(1.0f);
                GameObject.Find("LidOfCase").animation.Play();
                // The lid opens and the case collider goes off at 2.1 s. setActiveRec is shown for
                // 3 s, and at 5.1 s the crowbar animates and two items are sent to the inventory.
                GameObject.Find("Case").collider.enabled = false;
                setActiveRec.SetActive(true);
                yield return new WaitForSeconds(3f);
                setActiveRec.SetActive(false);
                GameObject.Find("Crowbar_Ani").animation.Play();
                GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "Crowbar");
                GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "GrapplingRope");
            }
        }
        else if (text == "RightLock")
        {
            // Mirrors LeftLock exactly, so the case opens on whichever of the two locks is used
            // second.
            if (CaseKeys.keyNum == 0)
            {
                CaseKeys.keyNum++;
            }
            else
            {
                (GameObject.Find("ConvoLetter").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
                // Looked up before the wait so both rotaters are found while active.
                GameObject lockRotater1 = GameObject.Find("LockRotater1");
                GameObject lockRotater2 = GameObject.Find("LockRotater2");
                yield return new WaitForSeconds(1.1f);
                GameObject.Find("CaseKey1_Ani").transform.parent = lockRotater1.transform;
                GameObject.Find("CaseKey2_Ani").transform.parent = lockRotater2.transform;
                lockRotater1.animation.Play();
                lockRotater2.animation.Play();
                yield return new WaitForSeconds(1.0f);
                GameObject.Find("LidOfCase").animation.Play();
                GameObject.Find("Case").collider.enabled = false;
                setActiveRec.SetActive(true);
                yield return new WaitForSeconds(3f);
                setActiveRec.SetActive(false);
                GameObject.Find("Crowbar_Ani").animation.Play();
                GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "Crowbar");
                GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "GrapplingRope");
            }
        }
        else if (text == "PlatformKnife")
        {
            // The host's default animation clip plays at 1 s, and at 2 s the first case key plays
            // its named clip CaseKey1Ani1.
            yield return new WaitForSeconds(1f);
            this.animation.Play();
            yield return new WaitForSeconds(1f);
            GameObject.Find("CaseKey1_Ani").animation.Play("CaseKey1Ani1");
        }
        else if (text == "TravelBox")
        {
            (GameObject.Find("ConvoPassports").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            // The box animates at 1.75 s, the passports at 2.75 s, and the second key's named clip
            // at 6.95 s. The host's collider is disabled only at that last step.
            yield return new WaitForSeconds(1.75f);
            gameObject.animation.Play();
            yield return new WaitForSeconds(1f);
            GameObject.Find("Passports").animation.Play();
            yield return new WaitForSeconds(4.2f);
            GameObject.Find("CaseKey2_Ani").animation.Play("CaseKey2Ani1");
            gameObject.collider.enabled = false;
        }
        else if (text == "CandleItem")
        {
            // SetActiveRecursively activates the target and every child, including children that
            // were individually inactive, unlike SetActive.
            setActiveRec.SetActiveRecursively(true);
            gameObject.SetActive(false);
            GameObject.Find("DarknessBlocker").SetActive(false);
        }
        else if (text == "RopeItem")
        {
            // Adds Knife1 to the inventory rather than an item named after the host, then hides
            // the host.
            GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "Knife1");
            gameObject.SetActive(false);
        }
        else if (text == "GraveCaveEnter")
        {
            VolumeFadeOut.fadeOutMusic = true;
            Camera.main.SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "Cave");
            yield return new WaitForSeconds(1f);
        }
        else if (text == "GeneralPlaque")
        {
            setActiveRec.SetActive(true);
            // Enabling the GraveCaveEnter collider gives access to that name's scene-change branch
            // above.
            GameObject.Find("GraveCaveEnter").collider.enabled = true;
        }
        else if (text == "Handle")
        {
            // The static Handle.handleFirstPulled opens a timed window. A first pull sets it,
            // animates, starts the monument audio at 1 s, and at 11 s clears it and re-enables the
            // collider. A pull that finds it set instead stops the audio, focuses the camera and
            // opens Door with MausoleumDoorOpen at 2.5 s.
            if (Handle.handleFirstPulled)
            {
                GameObject.Find("AngelMonumentGroup").audio.Stop();
                this.animation.Play();
                gameObject.collider.enabled = false;
                (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
                yield return new WaitForSeconds(2.5f);
                GameObject.Find("Door").animation.Play("MausoleumDoorOpen");
            }
            else
            {
                Handle.handleFirstPulled = true;
                gameObject.collider.enabled = false;
                animation.Play();
                // The int waits convert to float seconds, so the audio starts 1 s after the pull
                // and the reset comes 10 s later.
                yield return new WaitForSeconds(1);
                GameObject.Find("AngelMonumentGroup").audio.Play();
                yield return new WaitForSeconds(10);
                Handle.handleFirstPulled = false;
                gameObject.collider.enabled = true;
            }
        }
        else if (text == "Handle_Spot")
        {
            setActiveRec.SetActive(true);
            gameObject.SetActive(false);
        }
        else if (text == "BirdBath")
        {
            setActiveRec.SetActive(true);
        }
        else if (text == "GunpowderInBath")
        {
            setActiveRec.SetActive(true);
            GameObject[] gos = null;
            // FindGameObjectsWithTag returns only active objects tagged Egg, and the loop runs
            // zero times if there are none. The WaterGrate, LibraryDoor1 and PassageWayDoor
            // branches retag their hosts as Egg, so any of them still active here also receive
            // BatsScaredAway.
            gos = GameObject.FindGameObjectsWithTag("Egg");
            var i = 0;
            var tempList = gos;
            var tempListEnd = tempList.Length;
            while (i < tempListEnd)
            {
                tempList[i].animation.Play("BatsScaredAway");
                i++;
            }
            // After the animations start, the bat area and its attack range are hidden; both must
            // be active to be found.
            GameObject.Find("BatArea").SetActive(false);
            GameObject.Find("BatAttackRange").SetActive(false);
        }
        else if (text == "Basement")
        {
            Camera.main.SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "Basement");
            yield return new WaitForSeconds(1f);
        }
        else if (text == "ExitUnBlocked")
        {
            VolumeFadeOut.fadeOutMusic = true;
            Camera.main.SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "Church");
            yield return new WaitForSeconds(1f);
        }
        else if (text == "Officer")
        {
            // Static count of officer interactions. Visits 1, 2 and 3 start OfficerEv1, OfficerEv2
            // and OfficerEv3 in turn. From the fourth visit on, the count keeps rising and no
            // conversation starts.
            OfficerPuzzle.evidenceNumber++;
            var temp = OfficerPuzzle.evidenceNumber;
            if (temp == 1)
            {
                (GameObject.Find("OfficerEv1").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            }
            else if (temp == 2)
            {
                (GameObject.Find("OfficerEv2").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            }
            else if (temp == 3)
            {
                (GameObject.Find("OfficerEv3").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            }
        }
        else if (text == "WaterGrate")
        {
            GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "Screwdriver1");
            // The Egg tag puts this object in the set that GunpowderInBath animates, and in any
            // other tag search for Egg.
            gameObject.tag = "Egg";
        }
        else if (text == "GhostWire")
        {
            gameObject.SetActive(false);
        }
        else if (text == "TrashCan")
        {
            // Swaps which of the two Franklin objects accepts collisions.
            GameObject.Find("Franklin").collider.enabled = false;
            GameObject.Find("Franklin2").collider.enabled = true;
        }
        else if (text == "DoorExitChurchPt2")
        {
            VolumeFadeOut.fadeOutMusic = true;
            Camera.main.SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "Forest");
            yield return new WaitForSeconds(1f);
        }
        else if (text == "DoorExitChurch")
        {
            (GameObject.Find("ConvoVisitBertrand").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
        }
        else if (text == "Gold")
        {
            var go = gameObject.GetComponent(typeof(Conversation)) as Conversation;
            go.startConvo = true;
        }
        else if (text == "GoldPile")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // After focusing on the pile, waits 2 s and starts the same Gold conversation that the
            // Gold branch starts directly.
            yield return new WaitForSeconds(2f);
            (GameObject.Find("Gold").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
        }
        else if (text == "Poem")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // Records the active zoom view as Poem while the camera focuses on the host.
            puzzleZoom = "Poem";
        }
        else if (text == "RockstandFirebowl")
        {
            // The static bowl name chosen elsewhere selects the action. StandWater, StandEarth,
            // StandFire and StandAir set currentBowl to 1, 2, 3 and 4, show setActiveRec for 2 s,
            // then send CheckForWin. Any other bowl name does nothing.
            switch (WhichBowl.bowlName)
            {
                case "StandFire":
                    WhichBowl.currentBowl = 3;
                    setActiveRec.SetActive(true);
                    yield return new WaitForSeconds(2f);
                    setActiveRec.SetActive(false);
                    // SendMessage with default options expects a receiver on the host, so a
                    // component with CheckForWin must be attached.
                    gameObject.SendMessage("CheckForWin");
                    break;
                case "StandAir":
                    WhichBowl.currentBowl = 4;
                    setActiveRec.SetActive(true);
                    yield return new WaitForSeconds(2f);
                    setActiveRec.SetActive(false);
                    gameObject.SendMessage("CheckForWin");
                    break;
                case "StandWater":
                    WhichBowl.currentBowl = 1;
                    setActiveRec.SetActive(true);
                    yield return new WaitForSeconds(2f);
                    setActiveRec.SetActive(false);
                    gameObject.SendMessage("CheckForWin");
                    break;
                case "StandEarth":
                    WhichBowl.currentBowl = 2;
                    setActiveRec.SetActive(true);
                    yield return new WaitForSeconds(2f);
                    setActiveRec.SetActive(false);
                    gameObject.SendMessage("CheckForWin");
                    break;
                // For the sword, CheckForWin is sent before any state changes. Then the bowl state
                // is reset, setActiveRec's collider is off while it animates, the Sword is removed
                // from the inventory and its inventory object is moved away.
                case "StandSword":
                    gameObject.SendMessage("CheckForWin");
                    WhichBowl.bowlNumber = 1;
                    WhichBowl.stillAlive = true;
                    setActiveRec.collider.enabled = false;
                    setActiveRec.animation.Play();
                    GameObject.Find("InventoryCamera").SendMessage("RemoveFromInventory", "Sword");
                    GameObject.Find("Sword_Inv").transform.position = new Vector3(-300, -300, -300);
                    yield return new WaitForSeconds(1f);
                    // The flag is read after the 1 s wait, so code that sets it during that second
                    // keeps the collider off.
                    if (!WhichBowl.dontTurnOnColliderForSword)
                    {
                        setActiveRec.collider.enabled = true;
                    }
                    break;
            }
        }
        else if (text == "Entrance")
        {
            VolumeFadeOut.fadeOutMusic = true;
            Camera.main.SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "KnightsTemple");
            yield return new WaitForSeconds(1f);
        }
        else if (text == "Fuse")
        {
            // Activates setActiveRec together with all of its children.
            setActiveRec.SetActiveRecursively(true);
        }
        else if (text == "Cannon")
        {
            // FuseBallMissingBlocker must be active to be found; after this, later visits find
            // nothing by that name.
            GameObject.Find("FuseBallMissingBlocker").SetActive(false);
        }
        else if (text == "CannonTurner")
        {
            // One CannonTurn message is sent per use. The collider is off for 1 s so the turner
            // cannot be hit again mid-turn, and the audio is stopped when it comes back on.
            this.animation.Play();
            this.audio.Play();
            GameObject.Find("Cannon").SendMessage("CannonTurn");
            this.collider.enabled = false;
            yield return new WaitForSeconds(1f);
            this.collider.enabled = true;
            this.audio.Stop();
        }
        else if (text == "Skeleton")
        {
            this.collider.enabled = false;
            (GameObject.Find("Paper").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            // Find returns null once FuseBlocker is inactive, so the guard lets a later visit skip
            // this step instead of dereferencing null.
            if (GameObject.Find("FuseBlocker"))
            {
                GameObject.Find("FuseBlocker").SetActive(false);
            }
            puzzleZoom = "Skeleton";
        }
        else if (text == "FlagPuzzle")
        {
            // While an active FlagPuzzleConvo exists, using the puzzle only starts that
            // conversation. Once it can no longer be found, the camera focuses, the collider goes
            // off and the flags become movable.
            if (GameObject.Find("FlagPuzzleConvo"))
            {
                (GameObject.Find("FlagPuzzleConvo").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            }
            else
            {
                (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
                this.collider.enabled = false;
                puzzleZoom = "FlagPuzzle";
                FlagMover.flagsMovable = true;
            }
        }
        else if (text == "Lamp")
        {
            setActiveRec.SetActive(true);
            // PuzzlePaperNoLight is hidden when setActiveRec is shown, and the lamp's collider
            // goes off so the swap happens once.
            GameObject.Find("PuzzlePaperNoLight").SetActive(false);
            gameObject.collider.enabled = false;
        }
        else if (text == "Torn_Paper_Group")
        {
            // No yield follows, so deactivating the host first does not cut the branch short, and
            // ConvoPaper is still started.
            gameObject.SetActive(false);
            (GameObject.Find("ConvoPaper").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
        }
        else if (text == "PuzzlePaper")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The collider is disabled 0.2 s after the focus begins, and the zoom label is set at
            // the same moment.
            yield return new WaitForSeconds(0.2f);
            gameObject.collider.enabled = false;
            puzzleZoom = "PuzzlePaper";
        }
        else if (text == "CardReaderPuzzle")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            gameObject.collider.enabled = false;
            // Static flag that allows the card reader buttons to be pressed, set as the zoom label
            // becomes CardReaderPuzzle.
            ButtonPress.buttonsReady = true;
            puzzleZoom = "CardReaderPuzzle";
        }
        else if (text == "FanMissingBlades")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The camera focus is requested in the same frame that the fade and the ChurchPt2 load
            // start.
            VolumeFadeOut.fadeOutMusic = true;
            Camera.main.SendMessage("fadeOut");
            GameObject.Find("LoadLevel").SendMessage("LoadLevelA", "ChurchPt2");
            yield return new WaitForSeconds(1f);
        }
        else if (text == "LibraryDoor1")
        {
            // Only retags the host; other code that searches for the Egg tag picks it up.
            gameObject.tag = "Egg";
        }
        else if (text == "LibraryDoorPt3")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The lockpick chain runs LockpickBook, then Pt3, then Pt4. Pt3 opens the lockpick
            // view, disables its own collider and enables Pt4's, so later visits go through Pt4,
            // which reopens the view without changing colliders.
            puzzleZoom = "Lockpick";
            LockpickPuzzle.pinsMovable = true;
            gameObject.collider.enabled = false;
            GameObject.Find("LibraryDoorPt4").collider.enabled = true;
        }
        else if (text == "LibraryDoorPt4")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            puzzleZoom = "Lockpick";
            LockpickPuzzle.pinsMovable = true;
        }
        else if (text == "LibraryDoor")
        {
            // Timeline: the handle animation and the static cutScene flag start at once,
            // ConvoDoorLocked starts at 0.3 s, focus at 2.3 s, fade out at 2.8 s, fade in at 4.3
            // s, and MarcusMurder's conversation at 5.3 s. cutScene is not reset in this branch.
            GameObject.Find("LibraryDoor").collider.enabled = false;
            this.animation.Play("LibraryDoorHandle");
            CameraMatchData.cutScene = true;
            yield return new WaitForSeconds(.3f);
            (GameObject.Find("ConvoDoorLocked").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            yield return new WaitForSeconds(2f);
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            yield return new WaitForSeconds(0.5f);
            Camera.main.SendMessage("fadeOut");
            yield return new WaitForSeconds(1.5f);
            Camera.main.SendMessage("fadeIn");
            yield return new WaitForSeconds(1f);
            (GameObject.Find("MarcusMurder").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
        }
        else if (text == "MadlynCell2")
        {
            // Starts the host's own conversation, shows setActiveRec and enables the MadlynCell3
            // collider, which passes the next interaction to that object.
            var mc = gameObject.GetComponent(typeof(Conversation)) as Conversation;
            mc.startConvo = true;
            setActiveRec.SetActive(true);
            GameObject.Find("MadlynCell3").collider.enabled = true;
        }
        else if (text == "ElectricMissingCircuit")
        {
            // Swaps the host for setActiveRec; FanStopped below does the same.
            setActiveRec.SetActive(true);
            gameObject.SetActive(false);
        }
        else if (text == "FanStopped")
        {
            setActiveRec.SetActive(true);
            gameObject.SetActive(false);
        }
        else if (text == "FanCollider")
        {
            // Fan must be active to be found. The host's collider goes off so the swap happens
            // once.
            var fan = GameObject.Find("Fan");
            fan.SetActive(false);
            setActiveRec.SetActive(true);
            collider.enabled = false;
        }
        else if (text == "Crate_High")
        {
            // Both crate branches only show their own setActiveRec.
            setActiveRec.SetActive(true);
        }
        else if (text == "Crate_Low")
        {
            setActiveRec.SetActive(true);
        }
        else if (text == "PassageWayDoor")
        {
            // The door's sound is stopped after 1 s. The Egg tag puts the door in the set that
            // GunpowderInBath animates.
            this.audio.Play();
            this.animation.Play();
            gameObject.tag = "Egg";
            yield return new WaitForSeconds(1f);
            this.audio.Stop();
        }
        else if (text == "LibraryReferenceBook")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The collider is disabled as the reference book's zoom view opens.
            gameObject.collider.enabled = false;
            puzzleZoom = "LibraryReferenceBook";
        }
        else if (text == "ElectricBoxPuzzle")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The collider is disabled on whichever active object is named ElectricBoxPuzzle,
            // while the static rotateCircuits flag enables the circuit pieces.
            GameObject.Find("ElectricBoxPuzzle").collider.enabled = false;
            RotateCircuit.rotateCircuits = true;
            puzzleZoom = "ElectricBoxPuzzle";
        }
        else if (text == "LetterGroupPuzzle")
        {
            // While PuzzleZoomQuit.exitingZoom is set, the camera is not refocused, but the wheel
            // is still enabled and the zoom label still set.
            if (!PuzzleZoomQuit.exitingZoom)
            {
                (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            }
            RotatePuzzleLetters.spinLetterWheel = true;
            gameObject.collider.enabled = false;
            puzzleZoom = "LetterGroupPuzzle";
        }
        else if (text == "GraveSpinner")
        {
            // Same exitingZoom guard as the letter puzzle, but the host's collider stays enabled.
            if (!PuzzleZoomQuit.exitingZoom)
            {
                (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            }
            SpinWheel.spinWheel = true;
            puzzleZoom = "GraveSpinner";
        }
        else if (text == "Lever")
        {
            // The door animation starts 0.33 s after the lever's, and CloseDoor.doorOpen is set at
            // the same moment. global:: names the top-level CloseDoor type.
            this.animation.Play();
            yield return new WaitForSeconds(.33f);
            GameObject.Find("Door").animation.Play();
            global::CloseDoor.doorOpen = true;
            setActiveRec.SetActive(true);
        }
        else if (text == "LockpickBook")
        {
            // Enables LibraryDoorPt3, the next step of the lockpick chain, and hides
            // LibraryDoorPt2, which must still be active to be found.
            gameObject.collider.enabled = false;
            (gameObject.GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            GameObject.Find("LibraryDoorPt3").collider.enabled = true;
            GameObject.Find("LibraryDoorPt2").SetActive(false);
        }
        else if (text == "HistoryBook")
        {
            gameObject.collider.enabled = false;
            // The book object is cached so it can be hidden after the waits without another
            // lookup. The conversation starts at 2 s, and at 26 s the camera match exits, the book
            // is hidden and q2Enabled is turned on in another object's ConvoBridge.
            var cb = GameObject.Find("BookCivilWar");
            cb.animation.Play();
            var cam = gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData;
            cam.focusCamera = true;
            yield return new WaitForSeconds(2f);
            (gameObject.GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            yield return new WaitForSeconds(24f);
            GameObject.Find("PuzzleZoomGUIx").SendMessage("ExitCameraMatch");
            cb.SetActive(false);
            (GameObject.Find("Marcus2").GetComponent(typeof(ConvoBridge)) as ConvoBridge).q2Enabled = true;
        }
        else if (text == "Ladder_Ani")
        {
            (GameObject.Find("BirdsNest").GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // The camera focuses on BirdsNest rather than the host, and the tree's collider is
            // turned off while the Ladder_Ani zoom is active.
            GameObject.Find("Tree_With_Nest").gameObject.collider.enabled = false;
            puzzleZoom = "Ladder_Ani";
        }
        else if (text == "Tree_With_Nest")
        {
            // Only shows setActiveRec.
            setActiveRec.SetActive(true);
        }
        else if (text == "Flashlight")
        {
            // Turns on both flashlight lights, then hides the object named Flashlight.
            GameObject.Find("ExternalCone").light.enabled = true;
            GameObject.Find("FlashlightLight").light.enabled = true;
            GameObject.Find("Flashlight").SetActive(false);
        }
        else if (text == "WaterBoxCover")
        {
            // Waits 2 s before anything changes. Then Container becomes usable, the cover's
            // collider goes off, all four WrenchUse objects are hidden and the cover animates.
            // Container in turn enables WaterBoxPuzzle.
            yield return new WaitForSeconds(2f);
            GameObject.Find("Container").collider.enabled = true;
            this.collider.enabled = false;
            GameObject.Find("WrenchUse3").SetActive(false);
            GameObject.Find("WrenchUse2").SetActive(false);
            GameObject.Find("WrenchUse1").SetActive(false);
            GameObject.Find("WrenchUse4").SetActive(false);
            this.animation.Play();
            yield return new WaitForSeconds(1f);
        }
        else if (text == "Container")
        {
            this.collider.enabled = false;
            setActiveRec.SetActive(true);
            GameObject.Find("WaterBoxPuzzle").collider.enabled = true;
        }
        else if (text == "WaterBoxPuzzle")
        {
            (gameObject.GetComponent(typeof(CameraMatchData)) as CameraMatchData).focusCamera = true;
            // setActiveRec is shown for 10 s and 2 s in total; the puzzle collider goes off and
            // the zoom label is set at the 2 s mark.
            setActiveRec.SetActive(true);
            yield return new WaitForSeconds(2f);
            GameObject.Find("WaterBoxPuzzle").collider.enabled = false;
            puzzleZoom = "WaterBoxPuzzle";
            yield return new WaitForSeconds(10f);
            setActiveRec.SetActive(false);
        }
        else if (text == "CardReaderNumbers")
        {
            // Enters a full-screen puzzle mode: the static puzzleActive flag is set, rendering
            // moves from Camera to PuzzleCamera, the Dust Storm emitter starts, the main GUI is
            // hidden and the PuzzleGUIx texture is shown.
            PuzzleQuit.puzzleActive = true;
            GameObject.Find("Camera").camera.enabled = false;
            GameObject.Find("PuzzleCamera").camera.enabled = true;
            GameObject.Find("Dust Storm").particleEmitter.emit = true;
            GameObject.Find("Camera").SendMessage("GUIOff");
            GameObject.Find("PuzzleGUIx").guiTexture.enabled = true;
        }
        else if (text == "Todd")
        {
            (GameObject.Find("ToddShears").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
            (gameObject.GetComponent(typeof(ConvoBridge)) as ConvoBridge).q2Enabled = false;
            // Shears is added to the inventory and its scene object hidden, after the conversation
            // starts and q2Enabled is turned off on the host's own ConvoBridge.
            GameObject.Find("InventoryCamera").SendMessage("AddToInventory", "Shears");
            GameObject.Find("Shears").SetActive(false);
        }
        else if (text == "Madlyn")
        {
            (GameObject.Find("MadlynSlingshotConvo").GetComponent(typeof(Conversation)) as Conversation).startConvo = true;
        }
    }
}
