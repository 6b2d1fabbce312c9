using UnityEngine;

// On the music object: while fadeOutMusic is set, the music's volume falls to 0 over about 1 s.
[System.Serializable]
public class VolumeFadeOut : MonoBehaviour
{
	[System.NonSerialized] public static bool fadeOutMusic;

	void Update()
	{
		if (fadeOutMusic)
			audio.volume = Mathf.Clamp01(audio.volume - Time.deltaTime);
	}
}
