// Stand-in for the SM_moveThis asset script: moves its object up by translationSpeedY per second.
using UnityEngine;

public class SM_moveThis : MonoBehaviour
{
	public float translationSpeedY;

	void Update()
	{
		transform.position += Vector3.up * translationSpeedY * Time.deltaTime;
	}
}
