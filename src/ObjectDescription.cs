/*
 * Plain per-object data: a name, a description, success text and a success flag.
 */
using UnityEngine;

public class ObjectDescription : MonoBehaviour
{
	public string objectName;
	public string objectDescription;
	public string objectSuccessDescription;
	public bool objectSuccess;
}
