/*
 * Pre-simulates every assigned emitter on Start so the particles appear already running.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using System;

[Serializable]
public class SimulateParticles : MonoBehaviour
{
    public float warmupTime;

    public ParticleEmitter[] emitters;

    private int i;

    private int x;

    public SimulateParticles()
    {
        warmupTime = 10;
    }

    public virtual void Start()
    {
        i = 0;
        // With warmupTime 10, each emitter gets ten one-second steps; a fractional value rounds
        // up, for example 2.5 gives three.
        while (i < warmupTime)
        {
            for (x = 0; x < emitters.Length; x++)
            {
                emitters[x].Simulate(1f);
            }
            i++;
        }
    }

    public virtual void Main()
    {
    }
}
