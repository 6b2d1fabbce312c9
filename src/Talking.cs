using UnityEngine;

// On the characters: the talks send StartTalking while one of their lines shows and StopTalking
// after it, which drive the "Talking" bool of the character's Animator.
[System.Serializable]
public class Talking : MonoBehaviour
{
	void StartTalking() { ((Animator)GetComponent(typeof(Animator))).SetBool("Talking", true); }

	void StopTalking() { ((Animator)GetComponent(typeof(Animator))).SetBool("Talking", false); }
}
