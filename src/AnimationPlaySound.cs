/*
 * Exposes PlayAudio, which plays this object's attached AudioSource; nothing in the class calls it
 * itself.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using System;

[Serializable]
public class AnimationPlaySound : MonoBehaviour
{
    public AnimationPlaySound()
    {
    }

    public virtual void PlayAudio()
    {
        audio.Play();
    }

    public virtual void Main()
    {
    }
}
