/*
 * When something enters this trigger, starts the three bats' default animations in order, 0.02
 * seconds apart.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;
using System;

[Serializable]
public class BatAttackControl : MonoBehaviour
{
    public GameObject bat1;

    public GameObject bat2;

    public GameObject bat3;

    public BatAttackControl()
    {
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Unity runs this as a coroutine, so the waits stagger the starts without blocking the frame.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter()
    {
        bat1.animation.Play();
        yield return new WaitForSeconds(0.02f);
        bat2.animation.Play();
        yield return new WaitForSeconds(0.02f);
        bat3.animation.Play();
    }

    public virtual void Main()
    {
    }
}
