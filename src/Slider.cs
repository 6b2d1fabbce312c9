using UnityEngine;

[System.Serializable]
public class Slider : MonoBehaviour
{
	[System.NonSerialized] public static float sliderPercent;
	[System.NonSerialized] public static float initialSliderPercent;
}
