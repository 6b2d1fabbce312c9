/*
 * An empty component that declares no fields and runs no code.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateNPC : MonoBehaviour
{
	public RotateNPC()
	{
	}
}
