/*
 * Spins the object by frame time each frame. The first set flag of rotateX, rotateFan and
 * rotateCrystal picks the up, right or forward axis at rotateSpeed; with none set, all three axes
 * turn at rotateYSpeed.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float rotateSpeed = 1.0f;
	public bool rotateX;
	public float rotateYSpeed = 20.0f;
	public bool rotateFan, rotateCrystal;
	
	void Start () {
	}
	
	void Update ()
	{
		if(rotateX)
			transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
		else if(rotateFan)
			transform.Rotate(Vector3.right * Time.deltaTime * rotateSpeed);
		else if(rotateCrystal)
			transform.Rotate(Vector3.forward * Time.deltaTime * rotateSpeed);
		else
			transform.Rotate(new Vector3(1*Time.deltaTime*rotateYSpeed, 1*Time.deltaTime*rotateYSpeed, 1*Time.deltaTime*rotateYSpeed));
	}
}
