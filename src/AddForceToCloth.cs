/*
 * Pushes the assigned cloth once per second, starting one second after Start.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using System;

[Serializable]
public class AddForceToCloth : MonoBehaviour
{
    public InteractiveCloth cloth;

    public AddForceToCloth()
    {
    }

    public virtual void Start()
    {
        InvokeRepeating("AddForceRandomly", 1, 1);
    }

    public virtual void AddForceRandomly()
    {
        // Applies force (1,1,1) at the world origin within radius 2, and it is the same on every
        // call.
        cloth.AddForceAtPosition(new Vector3(1, 1, 1), new Vector3(0, 0, 0), 2);
    }

    public virtual void Main()
    {
    }
}
