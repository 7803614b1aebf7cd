/*
 * Drives an end-of-level sequence. ChangeAnimJump and ChangeAnimBy play the "jump" and "by" clips
 * on the Animation found under a child OpenGold. AnimFinish advances the level and hides the
 * player, its shadow, the finish UI and this object. Start shows the UI_FinishAnim panel and binds
 * its button to AnimFinish2, which closes music and then runs the same finish path.
 */
using UnityEngine;

public class FinishGameAnimControl : MonoBehaviour {

    public void ChangeAnimJump()
    {
        Animation anim = null;
        OpenGold gold = this.GetComponentInChildren<OpenGold>();
        if (gold!=null)
        {
            // The Animation is searched under the OpenGold, not under this object; if either is
            // missing, nothing plays.
            anim = gold.GetComponentInChildren<Animation>();
        }
        if (anim!=null)
        {
            anim.Play("jump");
        }
    }

    public void ChangeAnimBy()
    {
        Animation anim = null;
        OpenGold gold = this.GetComponentInChildren<OpenGold>();
        if (gold!=null)
        {
            anim = gold.GetComponentInChildren<Animation>();
        }
        if (anim!=null)
        {
            anim.Play("by");
        }
    }

    public void AnimFinish()
    {
        OpenGold gold = this.GetComponentInChildren<OpenGold>();
        if (gold!=null)
        {
            gold.NextLevel();
        }
        MissionManager.instance.inGame.Player.gameObject.SetActive(false);

        PlayerShadowPointControl shadow = GameObject.FindObjectOfType<PlayerShadowPointControl>();
        if (shadow != null)
        {
            shadow.gameObject.SetActive(false);   
        }

        if (finishAnimUI != null)
            finishAnimUI.gameObject.SetActive(false);
        Animation anim = this.GetComponent<Animation>();
        if (anim!=null)
        {
            // Jumping this object's default clip to its end before deactivating leaves it in its
            // final pose.
            anim[anim.clip.name].normalizedTime = 1;
        }
        this.gameObject.SetActive(false);
    }

    private UI_FinishAnim finishAnimUI;

    // Use this for initialization
    void Start () {
	    finishAnimUI = MonoSingleton<UIManager>.Instance.GetUI<UI_FinishAnim>("UI_FinishAnim");
        if (finishAnimUI != null)
        {
            finishAnimUI.SetVisible(true);
            // Plain assignment replaces any handler already set on the button.
            finishAnimUI.btn_finishAnim.OnMouseClick = AnimFinish2;
        }
    }

    void AnimFinish2(UISceneWidget ue)
    {
        AudioManager.instance.CloseMusic(false);
        AnimFinish();
    }
	

}
