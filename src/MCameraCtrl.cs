/*
 * Turns off the camera on its own object when the scene starts.
 */
using UnityEngine;

public class MCameraCtrl : MonoBehaviour
{
	void Start()
	{
		gameObject.camera.enabled = false;
	}
}
