/*
 * Plays a scripted dialogue of up to twenty inspector lines, each written as a speaker code, a
 * '|', then the text. Start collects the lines into messages and looks up the character, joystick,
 * skip-button and camera objects. Once startConvo is set, Update starts the StartConvoSub1
 * coroutine and runs the skip-touch check and the auto-advance timer. The coroutine stores each
 * line's speaker and text for OnGUI to draw, then waits until nextMsg is raised by a skip or by
 * the timer. At the first empty line it either hands control back to a question menu or restores
 * movement and the camera GUI.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ConvoSub1 : MonoBehaviour
{
    public string line1;

    public string line2;

    public string line3;

    public string line4;

    public string line5;

    public string line6;

    public string line7;

    public string line8;

    public string line9;

    public string line10;

    public string line11;

    public string line12;

    public string line13;

    public string line14;

    public string line15;

    public string line16;

    public string line17;

    public string line18;

    public string line19;

    public string line20;

    /// <summary>
    /// Holds line1 to line20 in order. The coroutine stops at the first empty entry, so no line
    /// after a blank one is ever shown.
    /// </summary>
    private ArrayList messages = new ArrayList();

    /// <summary>
    /// Raised from outside the class. Update starts the dialogue on the first frame it is true and
    /// convoStarted is false.
    /// </summary>
    internal bool startConvo;

    /// <summary>
    /// Set only in Update and never cleared in this class, so each component instance starts the
    /// dialogue at most once.
    /// </summary>
    private bool convoStarted;

    private bool showMessage;

    private int i;

    private string coolVar;

    private string[] partsArray;

    private int stringLength;

    private float screenWidth;

    private float screenHeight;

    private string theMessage;

    private string whoGUI;

    public GUISkin mainSkin;

    private GUITexture iSkipDialog;

    public bool startLevelConvo;

    public bool destroyObj;

    public bool enableFreeze = true;

    /// <summary>
    /// Copied from enableFreeze when a dialogue starts, and cleared when it ends without going back
    /// to the bridge.
    /// </summary>
    [NonSerialized]
    public static bool freezeDuring;

    internal GameObject cameraMatch;

    /// <summary>
    /// Gates the skip button in Update. It is true from the start of a dialogue until the normal
    /// ending, and it stays true when the dialogue hands back to the question menu.
    /// </summary>
    [NonSerialized]
    public static bool theresAConvoOn;

    private bool startTimer;

    /// <summary>
    /// Seconds the current line has been shown. The coroutine resets it to 0 after each line, so
    /// the skip gate and the auto-advance limit apply again to every line.
    /// </summary>
    internal float pTimer;

    private bool firstTime = true;

    /// <summary>
    /// Extra display time for long lines, added to the 3 s base limit that Update checks.
    /// </summary>
    internal float addTime;

    /// <summary>
    /// Raised by a skip touch or by the timer. The coroutine polls it each frame to move to the
    /// next line and then lowers it.
    /// </summary>
    internal bool nextMsg;

    private GameObject bertrand;

    private GameObject madlyn;

    private GameObject franklin;

    private GameObject todd;

    private GameObject marcus;

    private GameObject officer;

    private GameObject lucy;

    private string speaker = string.Empty;

    private RaycastHit hit;

    /// <summary>
    /// Fonts are scaled from this reference height. At a 1080-pixel-high screen, labels get
    /// 1080/720*30 = 45 and boxes get 60.
    /// </summary>
    private float defaultResolutionHeight = 720;

    private float defaultFontSizeLabel = 30;

    private float defaultFontSizeBox = 40;

    internal GameObject joysticks;

    /// <summary>
    /// Becomes true once a line has been shown for 0.6 s. Skip touches are ignored before then.
    /// </summary>
    private bool skipIsAllowed;

    private Color lblColor;

    public virtual void Start()
    {
        // Each character is looked up only if it is in the scene. A line whose speaker code maps
        // to a missing character fails when OnGUI or StopCharsTalking messages it.
        if (GameObject.Find("Bertrand"))
            bertrand = GameObject.Find("Bertrand");
        if (GameObject.Find("Madlyn"))
            madlyn = GameObject.Find("Madlyn");
        if (GameObject.Find("Franklin"))
            franklin = GameObject.Find("Franklin");
        if (GameObject.Find("Todd"))
            todd = GameObject.Find("Todd");
        if (GameObject.Find("Marcus"))
            marcus = GameObject.Find("Marcus");
        if (GameObject.Find("Officer"))
            officer = GameObject.Find("Officer");
        if (GameObject.Find("Lucy"))
            lucy = GameObject.Find("Lucy");
        joysticks = GameObject.Find("Dual Joysticks");
        // The iSkipDialog object must exist in the scene, since its texture is read here without a
        // check.
        iSkipDialog = GameObject.Find("iSkipDialog").guiTexture;
        cameraMatch = GameObject.Find("Camera");
        // Lines are added in inspector order, and that is the order in which they are played.
        messages.Add(line1);
        messages.Add(line2);
        messages.Add(line3);
        messages.Add(line4);
        messages.Add(line5);
        messages.Add(line6);
        messages.Add(line7);
        messages.Add(line8);
        messages.Add(line9);
        messages.Add(line10);
        messages.Add(line11);
        messages.Add(line12);
        messages.Add(line13);
        messages.Add(line14);
        messages.Add(line15);
        messages.Add(line16);
        messages.Add(line17);
        messages.Add(line18);
        messages.Add(line19);
        messages.Add(line20);
        // The screen size is captured once. OnGUI layout and font sizes use these values, not the
        // live screen size.
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }

    public virtual void Update()
    {
        // While the inventory is open, skips, the timer and the dialogue start are all paused. A
        // coroutine that is already running keeps waiting for nextMsg.
        if (Inventory.inventoryToggled)
                return;
        Touch touch;
        {
            int i = 0;
            Touch[] touches = Input.touches;
            for (int len = touches.Length; i < len; i++)
            {
                touch = touches[i];
                // Any finished touch counts, not just the first. It advances only while a dialogue
                // is on, the skip texture is enabled and the 0.6 s gate has passed.
                if (touch.phase == TouchPhase.Ended && ((GUIElement)iSkipDialog).HitTest(touch.position) && theresAConvoOn && ((GUITexture)iSkipDialog).enabled && skipIsAllowed)
                {
                    nextMsg = true;
                    startTimer = false;
                }
            }
        }
        if (startTimer)
        {
            pTimer += Time.deltaTime;
            // With pTimer reset to 0 for each line, skipping stays blocked for the first 0.6 s of
            // that line.
            if (!(pTimer >= 0.6f))
            {
                skipIsAllowed = false;
            }
            else
            {
                skipIsAllowed = true;
            }
            // Auto-advances once pTimer passes 3 s plus addTime. For a 60-character line that is 3
            // + 1.8 = 4.8 s.
            if (!(pTimer <= 3f + addTime))
            {
                nextMsg = true;
                startTimer = false;
            }
        }
        // Both early returns sit below the timer block, so the timer keeps running during the
        // dialogue while the coroutine is started only once.
        if (convoStarted)
        {
            return;
        }
        if (!startConvo)
        {
            return;
        }
        StartCoroutine(StartConvoSub1());
        convoStarted = true;
    }

    public virtual void OnGUI()
    {
        if (showMessage)
        {
            GUI.skin = mainSkin;
            // Sizes follow the height captured in Start. At 720 pixels the label is 30 and the box
            // is 40.
            GUI.skin.label.fontSize = (int)(screenHeight / defaultResolutionHeight * defaultFontSizeLabel);
            GUI.skin.box.fontSize = (int)(screenHeight / defaultResolutionHeight * defaultFontSizeBox);
            // Maps the speaker code to a name and colour. Each character code sends StartTalking
            // on every OnGUI call while the line is up, not just once. "m" has no character
            // object. An unknown code keeps the previous name and colour.
            if (whoGUI == "m")
            {
                speaker = "Myles";
                lblColor = Color.white;
            }
            else
            {
                if (whoGUI == "b")
                {
                    bertrand.SendMessage("StartTalking");
                    speaker = "Bertrand";
                    lblColor = Color.gray;
                }
                else
                {
                    if (whoGUI == "r")
                    {
                        madlyn.SendMessage("StartTalking");
                        speaker = "Madlyn";
                        lblColor = new Color(1, 0.2f, 0);
                    }
                    else
                    {
                        if (whoGUI == "f")
                        {
                            franklin.SendMessage("StartTalking");
                            speaker = "Franklin";
                            lblColor = new Color(0.05f, 0.6f, 1);
                        }
                        else
                        {
                            if (whoGUI == "t")
                            {
                                todd.SendMessage("StartTalking");
                                speaker = "Todd";
                                lblColor = Color.green;
                            }
                            else
                            {
                                if (whoGUI == "s")
                                {
                                    marcus.SendMessage("StartTalking");
                                    speaker = "Father Marcus";
                                    lblColor = new Color(1, 0.55f, 0);
                                }
                                else
                                {
                                    if (whoGUI == "o")
                                    {
                                        officer.SendMessage("StartTalking");
                                        speaker = "Officer Scriven";
                                        lblColor = new Color(1, 1, 0);
                                    }
                                    else
                                    {
                                        if (whoGUI == "l")
                                        {
                                            lucy.SendMessage("StartTalking");
                                            speaker = "Lucy";
                                            lblColor = new Color(0.85f, 0.6f, 0.85f);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // At 1280x720 the box is at x 25.6, y 48, with width 1228.8 and height 120. The name
            // label sits above it at y 12, 320 wide and 36 high.
            GUI.Box(new Rect(screenWidth / 50, screenHeight / 15, screenWidth - screenWidth / 50 * 2, screenHeight / 6), theMessage);
            // The speaker colour is set after the box is drawn, so it is applied to the name
            // label.
            GUI.contentColor = lblColor;
            GUI.Label(new Rect(screenWidth / 50, screenHeight / 60, screenWidth / 4, screenHeight / 15 - screenHeight / 60), speaker);
        }
    }

    public virtual IEnumerator StartConvoSub1()
    {
        // Clears any leftover skip so the first line is not passed over at once.
        nextMsg = false;
        theresAConvoOn = true;
        ((GUITexture)iSkipDialog).enabled = true;
        // Joysticks are hidden only when the inspector flag enableFreeze is on. The camera GUI is
        // turned off either way.
        freezeDuring = enableFreeze;
        if (enableFreeze)
            joysticks.SetActive(false);
        cameraMatch.SendMessage("GUIOff");
        i = 0;
        object obj = messages[i];
        if (!(obj is string))
                obj = RuntimeServices.Coerce(obj, typeof(string));
        coolVar = (string)obj;
        // The loop ends at the first empty line, or past line20 when all twenty are filled.
        while (0 < coolVar.Length)
        {
            // Each non-empty line must contain a '|' because part 1 is read. Text after a second
            // '|' is dropped.
            partsArray = coolVar.Split((char)"|"[0]);
            whoGUI = partsArray[0];
            theMessage = partsArray[1];
            // A "d" line shows nothing and does not wait. It sets ConvoSub2.guilty, sends
            // ConvoSubDoSomething to this object, and moves straight on.
            if (whoGUI == "d")
            {
                ConvoSub2.guilty = true;
                SendMessage("ConvoSubDoSomething");
            }
            else
            {
                showMessage = true;
                stringLength = theMessage.Length;
                // Lines over 24 characters get extra time. For example, 20 characters gives 1 -
                // 1.2 = -0.2, clamped to 0, while 60 characters gives 1.8.
                addTime = (stringLength / 20f) - 1.2f;
                if (!(addTime >= 0))
                    addTime = 0;
                startTimer = true;
                // Yields one frame at a time until Update raises nextMsg.
                while (!nextMsg)
                {
                    yield return null;
                }
                // The speaker's talking is stopped before pTimer resets, while whoGUI still holds
                // this line's code.
                StopCharsTalking();
                pTimer = 0;
                nextMsg = false;
            }
            i += 1;
            // Reading past the end gives an empty string, which ends the loop.
            obj = i < messages.Count ? messages[i] : string.Empty;
            if (!(obj is string))
                    obj = RuntimeServices.Coerce(obj, typeof(string));
            coolVar = (string)obj;
        }
        showMessage = false;
        nextMsg = false;
        ConvoBridge.startingASub = false;
        ((GUITexture)iSkipDialog).enabled = false;
        // When the bridge asks for a return, the dialogue resets startConvo and reopens the
        // question menu on this object. The freeze and the hidden joysticks are left in place for
        // that menu.
        if (ConvoBridge.goBackToBridge)
        {
            ConvoBridge.goBackToBridge = false;
            startConvo = false;
            firstTime = true;
            SendMessage("TurnOnQuestions");
            yield break;
        }
        // The normal ending restores movement and the camera GUI, and clears both its own and
        // Conversation's "convo on" flags.
        freezeDuring = false;
        joysticks.SetActive(true);
        theresAConvoOn = false;
        cameraMatch.SendMessage("GUIOn");
        ConvoBridge.convoExit = true;
        Conversation.theresAConvoOn = false;
        yield return null;
    }

    /// <summary>
    /// Mirrors the speaker mapping in OnGUI. "m" has no object to stop, and an unknown code does
    /// nothing.
    /// </summary>
    public virtual void StopCharsTalking()
    {
        if (whoGUI == "m")
            return;
        if (whoGUI == "b")
            bertrand.SendMessage("StopTalking");
        else  
                    if (whoGUI == "r")
            madlyn.SendMessage("StopTalking");
        else  
                        if (whoGUI == "f")
            franklin.SendMessage("StopTalking");
        else  
                            if (whoGUI == "t")
            todd.SendMessage("StopTalking");
        else  
                                if (whoGUI == "s")
            marcus.SendMessage("StopTalking");
        else  
                                    if (whoGUI == "o")
            officer.SendMessage("StopTalking");
        else  
                                        if (whoGUI == "l")
            lucy.SendMessage("StopTalking");
    }

    public virtual void Main()
    {
    }
}
