/*
 * While allowRotate is set, turns the object each frame by rotation degrees per second about each
 * axis.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	
	public Vector3 rotation;
	public bool allowRotate = false;
	public float speed = 4f;
	
	void Update () {
		if(allowRotate)
		{
			transform.Rotate(rotation.x * Time.deltaTime , rotation.y * Time.deltaTime , rotation.z * Time.deltaTime);
		}
	}
	
}
