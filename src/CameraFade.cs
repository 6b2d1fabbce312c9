using UnityEngine;

// On the camera objects: fadeOut takes the screen to black over fadeTime, fadeIn brings it back,
// and FadeOver stops and clears the fade so the loading screen shows.
[System.Serializable]
public class CameraFade : MonoBehaviour
{
	public float fadeTime = 1;
	public float alpha;
	private float direction;

	void fadeOut() { direction = 1; }

	void fadeIn() { direction = -1; }

	void FadeOver()
	{
		direction = 0;
		alpha = 0;
	}

	void Update()
	{
		alpha = Mathf.Clamp01(alpha + direction * Time.deltaTime / fadeTime);
	}

	void OnGUI()
	{
		if (alpha <= 0) return;
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
		GUI.color = Color.white;
	}
}
