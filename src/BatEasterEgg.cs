/*
 * Only in the Menu scene, and only while options are closed, a released touch whose ray hits an
 * object tagged Egg triggers the easter egg. It sets this object's Animator to Flying, plays the
 * bat's legacy animation and this object's sound, and notifies the Achievements object. BatAttack
 * and BatAttackStop work in any scene and toggle Flying on the bat's Animator.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using System;

[Serializable]
public class BatEasterEgg : MonoBehaviour
{
    public GameObject bat;

    internal Animator animator;

    internal Animator thisAnimator;

    private RaycastHit hit;

    /// <summary>
    /// True only when this object starts in the Menu scene; it gates all touch handling in Update.
    /// </summary>
    private bool levelName;

    internal GameObject cameraMain;

    public BatEasterEgg()
    {
    }

    public virtual void Start()
    {
        cameraMain = GameObject.Find("Camera");
        animator = (Animator)bat.GetComponent(typeof(Animator));
        if (Application.loadedLevelName == "Menu")
        {
            // thisAnimator is set only on the menu, which is the only case in which Update uses
            // it.
            thisAnimator = (Animator)GetComponent(typeof(Animator));
            levelName = true;
        }
    }

    public virtual void Update()
    {
        if (!levelName) return;
        if (OptionsMenu.optionsAreOn) return;
        foreach (Touch tap in Input.touches)
        {
            if (tap.phase == TouchPhase.Ended)
            {
                Ray ray = cameraMain.camera.ScreenPointToRay(tap.position);
                if (Physics.Raycast(ray, out hit, 100.0f))
                {
                    if (hit.transform.CompareTag("Egg"))
                    {
                        thisAnimator.SetBool("Flying", true);
                        bat.animation.Play();
                        audio.Play();
                        GameObject.Find("Achievements").SendMessage("BatTouch");
                    }
                }
            }
        }
    }

    public virtual void BatAttack()
    {
        animator.SetBool("Flying", true);
        audio.Play();
    }

    public virtual void BatAttackStop()
    {
        animator.SetBool("Flying", false);
    }

    public virtual void Main()
    {
    }
}
