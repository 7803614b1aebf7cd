/*
 * Drives a scripted camera that plays animation clips around the player and swaps places with the
 * regular follow camera. starting and startmove activate it at the player's position; while it is
 * active and the game is unpaused it is pushed forward each physics step by the player's run
 * speed, and exiting or ShotStateEnd hand its position back to the follow camera.
 */
using UnityEngine;
using System.Collections;

public class AnimCameraControl : MonoBehaviour {

	[SerializeField] private GameObject cam;
	[SerializeField] private Animation anim;
	[SerializeField] private GameObject followCamera;
	
	/// <summary>
	/// While true, FixedUpdate pins x to 0; startmove clears it.
	/// </summary>
	public bool canMove = true;

	// Use this for initialization
	void Start () {
		cam.SetActive(false);
	}
	
	public void SmoothFollow(){
		// Advances by the player's forward direction times current forward speed times the fixed
		// step; the Lerp with t = 1 returns currentPosition unchanged. E.g. speed 20 with a 0.02 s
		// step moves it 0.4 units.
		Vector3 currentPosition = transform.position + MissionManager.instance.inGame.Player.transform.forward * MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().get_currentForwardSpeed()*Time.fixedDeltaTime ;
		Vector3 temPosition = currentPosition;
		temPosition = Vector3.Lerp(transform.position,currentPosition,1f);
		transform.position = temPosition;
	}
	
	void FixedUpdate () {
		if(!MissionManager.m_pause && cam.activeSelf){
			SmoothFollow();
		}
		if(transform.position.x!=0 && canMove){
			transform.position = new Vector3(0,transform.position.y,transform.position.z);
		}
	}
	
	public void starting()
	{
		Transform player = MissionManager.instance.inGame.Player.transform;
		transform.position = player.position;
		transform.localRotation = Quaternion.identity;
		followCamera.SetActive(false);
		transform.position = MissionManager.instance.inGame.Player.transform.position;
		cam.SetActive(true);
		anim.Play ("RoleGamesAnimation");
	}
	
	public void startmove()
	{
		canMove = false;
		transform.position = MissionManager.instance.inGame.Player.transform.position;
		transform.localRotation = Quaternion.identity;
		followCamera.SetActive(false);
		cam.SetActive(true);
	}
	
	public void exitingAnim(string clipName){
		anim.Play(clipName);
	}
	
	public void exiting()
	{
		// Copying the position first lets the follow camera take over from the point the animated
		// camera reached.
		followCamera.transform.position = cam.transform.position;
		followCamera.SetActive(true);
		cam.SetActive(false);
	}
	
	public float AnimLength(string name){
		return anim[name].length;
	}
	
	/// <summary>
	/// 战斗动画的状态机切换
	/// </summary>
	/// <param name="player">Player.</param>
	public void IEChangePlayerState(Player player,GameObject obj){
		StartCoroutine(ChangePlayerState(player,obj));
	}
	/// <summary>
	/// 更改player状态
	/// </summary>
	/// <param name="player">Player.</param>
	private IEnumerator ChangePlayerState(Player player,GameObject obj){
		
		FlyItemModle flyItemModel = player.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>();
		if(flyItemModel != null && flyItemModel.gun1 && flyItemModel.gun2 )
		{
			flyItemModel.gun1.SetActive(true);
			flyItemModel.gun2.SetActive(true);
		}

		player.LevelModel.StopAllSkills();
		
		// Guns are shown and skills stopped at once; after 1.5 seconds the player enters the shot
		// state, the pet is dismissed and obj is spawned 20 units to the player's left and 45
		// ahead.
		yield return new WaitForSeconds(1.5f);
		player.StateMachine.changeState<PlayerShotState>();
		player.Views.GetView<PlayerExtend>().PetDispear();
		Instantiate(obj, -player.transform.right*20+player.transform.forward*45+player.transform.position, Quaternion.identity);
	}
	/// <summary>
	/// 战斗结束
	/// </summary>
	public void ShotStateEnd(){
		followCamera.transform.position = cam.transform.position;
		followCamera.SetActive(true);
		cam.SetActive(false);
		MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
		MissionManager.instance.inGame.Player.StateMachine.changeState<PlayerRunState>();
		
	}


}
