/*
 * Keeps its GameObject alive across scene loads; OpeningTitle destroys it.
 */
using UnityEngine;

public class Plaint : MonoBehaviour
{
    void Start() { DontDestroyOnLoad(gameObject); }
}
