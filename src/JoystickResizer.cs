using UnityEngine;

[System.Serializable]
public class JoystickResizer : MonoBehaviour
{
	public GUITexture t;

	void Awake()
	{
		//We could do this once for efficiency, but this way we have adaptability to different aspect ratios.
		//Screen.width vs Screen.height
		//16:10 landscape - width: 317, height: 198
		//16:9 landscape - width: 317, height: 178
		//4:3 landscape - width: 317, height: 238
		//3:2 landscape - width: 317, height: 211
		//Sizing the joystick based on screen width so with change with the size of the screen,
		//so we always have a perfectly round joystick, no matter the physical size of the screen.
		//Smaller screens = smaller joysticks, larger screens = larger joysticks.
		float tWidth = 0.0785f * Screen.width;
		// The height is set from the width so the joystick stays round. At 1280 pixels wide it is
		// about 100 by 100 pixels.
		float tHeight = tWidth;
		Rect inset = t.pixelInset;
		inset.width = tWidth;
		inset.height = tHeight;
		t.pixelInset = inset;
	}
}
