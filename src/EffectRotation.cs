/*
 * Adds x, y and z degrees to the Euler angles every frame, so spin speed follows frame rate.
 */
using UnityEngine;

public class EffectRotation : MonoBehaviour
{
	//在三个方向上进行旋转的次数旋转方向的控制
	//比如5表示存在绕着这个方向顺时针旋转
	//-5表示方向逆时针旋转
	//0标识没有这个方向的旋转
	public float x;
	public float y;
	public float z;

	// Use this for initialization
	void Start ()
	{
	
	}
	// Update is called once per frame
	void Update ()
	{
		transform.eulerAngles += new Vector3(x,y,z);
	}
}
