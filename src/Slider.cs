using UnityEngine;

// On "Slider": the look-sensitivity track the player drags on the options screen. A touch that
// the options camera's ray finds on it sets sliderPercent, 0 at its left end and 1 at its right.
[System.Serializable]
public class Slider : MonoBehaviour
{
	[System.NonSerialized] public static float sliderPercent;
	[System.NonSerialized] public static float initialSliderPercent;

	void Update()
	{
		if (OptionsMenu.optionsAreOn == false)
			return;
		foreach (Touch touch in Input.touches)
		{
			RaycastHit hit;
			Ray ray = GameObject.Find("OptionsCamera").camera.ScreenPointToRay(touch.position);
			if (Physics.Raycast(ray, out hit, 100) && hit.collider == collider)
				sliderPercent = (hit.point.x - collider.bounds.min.x) / collider.bounds.size.x;
		}
	}
}
