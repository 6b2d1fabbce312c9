using UnityEngine;

[System.Serializable]
public class VolumeFadeOut : MonoBehaviour
{
	[System.NonSerialized] public static bool fadeOutMusic;
}
