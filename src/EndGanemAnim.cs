/*
 * Ends a finish animation when a UI button asks for it. Start shows the UI_FinishAnim screen and
 * routes its button to AnimFinish2, which stops the music and runs AnimFinish. AnimFinish advances
 * OpenGold to the next level, hides the player, its shadow control and the screen, jumps this
 * object's animation to its end, and deactivates the object.
 */
using UnityEngine;

public class EndGanemAnim : MonoBehaviour {

	[SerializeField]
	private Animation end_tree;
	[SerializeField]
	private Animation bearstop;

	private UI_FinishAnim goToLucky2;

	void Start() {
		goToLucky2 = MonoSingleton<UIManager>.Instance.GetUI<UI_FinishAnim>("UI_FinishAnim"); 
		if (null != goToLucky2) {
			goToLucky2.gameObject.SetActive(true);
			goToLucky2.btn_finishAnim.OnMouseClick = AnimFinish2;
		}
	}
	
	public void AnimFinish()
	{
		OpenGold open = GetComponentInChildren<OpenGold>();
		if(open != null)
		{
			open.NextLevel();
		}

		MissionManager.instance.inGame.Player.gameObject.SetActive(false);
		PlayerShadowPointControl control = FindObjectOfType<PlayerShadowPointControl>();
		if(control != null)
		{
			control.gameObject.SetActive(false);
		}

		if (null != goToLucky2) {
			goToLucky2.gameObject.SetActive(false);
		}

		Animation anim = GetComponent<Animation>();
		if(anim != null)
		{
			// A normalizedTime of 1 places the clip at its last frame.
			anim[anim.clip.name].normalizedTime = 1;
		}
		this.gameObject.SetActive(false);
	}

	private void AnimFinish2(UISceneWidget ue) {
		AudioManager.instance.CloseMusic(false);
		AnimFinish();
	}

	public void end_treeanimtion() {
		end_tree.Play("down");	
	}

	public void bearstopanim() {
		bearstop.Play("roar");	
	}

	public void bearsrun() {
		bearstop.Play("run");	
	}
}
