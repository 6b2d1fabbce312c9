using UnityEngine;

[System.Serializable]
public class GetItem : MonoBehaviour
{
	[System.NonSerialized] public static bool showObjectDescription;
	[System.NonSerialized] public static int InvItemDescEnd;
	[System.NonSerialized] public static int GetItemEnd;
}
