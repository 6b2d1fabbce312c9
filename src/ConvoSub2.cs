using UnityEngine;

[System.Serializable]
public class ConvoSub2 : MonoBehaviour
{
	[System.NonSerialized] public static bool guilty;
}
