/*
 * Holds one static key count shared by all code that reads CaseKeys.
 */
using UnityEngine;

[System.Serializable]
public class CaseKeys : MonoBehaviour {
	static public int keyNum;
	
	public virtual void Main() {
	}
}
