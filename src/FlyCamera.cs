/*
 * Moves the camera each frame according to public flags set from outside: goTop slides it along
 * negative Z at one unit per second, and lookDown eases it toward the first entry of trans while
 * slowly pitching it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 是于播放关卡介绍穿梭的代码
/// </summary>
public class FlyCamera : MonoBehaviour {

	/// <summary>
	/// 是否镜头向前
	/// </summary>
	public bool goTop =false;
	/// <summary>
	/// 是否镜头向下
	/// </summary>
	public bool lookDown = false;

	public bool rotateit = false;

	/// <summary>
	/// 用于存储多个路径
	/// </summary>
	public List<Transform> trans = new List<Transform>();

	public void OnChooseClick(int num){
	}
	// Update is called once per frame
	void Update () {
		if(goTop == true){
			transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z - Time.deltaTime);
		}
		if(lookDown == true){
			// trans must hold at least one entry while lookDown is true; the step is capped at
			// half a unit per second.
			transform.position =Vector3.MoveTowards(transform.position,trans[0].position , 0.5f*Time.deltaTime);
			transform.Rotate(Vector3.right, -1f*Time.deltaTime);
		}

		if (rotateit == true) {
		}
	}
}
