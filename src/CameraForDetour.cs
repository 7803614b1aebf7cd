/*
 * Plays a scripted camera move when the player enters this trigger. It centres the player's lane,
 * turns off input, and starts the animated camera with its "CameraForDetour" clip. A coroutine
 * then waits frame by frame until the clip stops, and afterwards restores input and ends the anim
 * camera's shot state.
 */
using UnityEngine;
using System.Collections;

public class CameraForDetour : MonoBehaviour {

	private Camera animCam;
	private Animation camAnim;
	private AnimCameraControl animCameraControl;

	// Use this for initialization
	void Awake () {
		animCam = GameObject.Find("AnimCamera/Camera").camera;
		camAnim = animCam.GetComponentInChildren<Animation>();
		animCameraControl = GameObject.Find("AnimCamera").GetComponent<AnimCameraControl>();
	}
	
	void OnTriggerEnter (Collider col) {
		if(col.CompareTag("Player")){
			MissionManager.instance.inGame.Player.MoveModel.SetToCenterLane();
			OnPlayerStart();
			animCameraControl.startmove();
			camAnim.Play("CameraForDetour");
			StartCoroutine(CloseCam());
		}
	}
	
	private void OnPlayerStart(){MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = false;}
	private void OnPlayerEnd(){MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;}
	
	IEnumerator CloseCam()
	{
		while(camAnim.IsPlaying("CameraForDetour"))
		{
			yield return null;
		}	
		OnPlayerEnd ();
		animCameraControl.ShotStateEnd();
		animCameraControl.canMove = true;
	}
}
