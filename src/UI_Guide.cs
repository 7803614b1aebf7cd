/*
 * Drives a tutorial overlay that shows one hint at a time: a rotatable arrow with a pointing hand,
 * a second arrow layer for an up-and-down cue, or a highlight frame over one of six skill buttons,
 * plus an optional text label. Awake caches every child by name once, so it must run before any
 * public method is called. Each public method first switches the Guide, Guide02 and Guide_button
 * containers on or off. It then places and rotates the hand, and it rewrites the y endpoints of
 * the hand's TweenPosition so the tween stays at the new height.
 */
using UnityEngine;


public class UI_Guide : UIScene
{
	GameObject guide_go;
	Transform guide_hand;
	private TweenPosition handTp;
	private GameObject guide_go02;
	private GameObject guide_button;
	private GameObject skillButton01;
	private GameObject skillButton02;
	private GameObject skillButton03;
    private GameObject skillButton04;
    private GameObject skillButton05;
    private GameObject skillButton06;
	UILabel bel_label;
	/// <summary>
	/// Rotation for one arrow step. ArrowGuide multiplies it by dir, so dir 1 gives -90 degrees
	/// around z, dir 2 gives -180 and dir 3 gives -270.
	/// </summary>
	Vector3 angle=new Vector3(0,0,-90.0f);

	protected override void Awake() {
		base.Awake ();
		guide_go = Global.FindChild (this.transform, "Guide");
		guide_go02 = this.transform.FindChild("Guide02").gameObject;
		guide_button = this.transform.FindChild ("Guide_button").gameObject;
		// The hand is looked up under guide_go rather than the root, so it turns together with the
		// rotated arrow container.
		guide_hand = Global.FindChild<Transform> (guide_go.transform, "Hand");
		skillButton01 = Global.FindChild (this.transform, "Button_Skill01");
		skillButton02 = Global.FindChild (this.transform, "Button_Skill02");
		skillButton03 = Global.FindChild (this.transform, "Button_Skill03");
        skillButton04 = Global.FindChild(this.transform, "Button_Skill04");
        skillButton05 = Global.FindChild(this.transform, "Button_Skill05");
        skillButton06 = Global.FindChild(this.transform, "Button_Skill06");
        // Cached so the methods below can rewrite the tween's from and to y values whenever the
        // hand is moved.
        handTp = guide_hand.GetComponent<TweenPosition> ();
		bel_label = Global.FindChild<UILabel > (this.transform, "Bel_Label");
	}

	//箭头
	public void ArrowGuide(int dir=0){
		// Shows only the rotating arrow and hides Guide02, the button frame and skill buttons 01
		// and 02; buttons 03 to 06 keep whatever state they had.
		guide_go02.SetActive (false);
		guide_go.SetActive (true);
		guide_button.SetActive(false);
		skillButton02.SetActive (false);
		skillButton01.SetActive (false);
		// With dir 0 the product is a zero vector, so the arrow keeps its unrotated layout.
		guide_go.transform.localEulerAngles = angle * dir;
		// Only dir 2 gets the y 15 and 135 degree hand pose; every other dir uses y -41 and 35
		// degrees. Setting from.y and to.y equal to the new y means the tween cannot pull the hand
		// back to its old height.
		if (dir == 2) {
			guide_hand.localPosition=new Vector3(0,15.0f,0);
			guide_hand.localEulerAngles = new Vector3(0,0,135.0f);
			handTp.from.y = 15;
			handTp.to.y = 15;
		} else {
			guide_hand.localPosition=new Vector3(0,-41.0f,0);
			guide_hand.localEulerAngles =new Vector3(0,0,35.0f);
			handTp.from.y = -41;
			handTp.to.y = -41;
		}
	}
	//显示字
	public void SetLabel(string _str,bool visibel){
		// The text is assigned even when the label is hidden, so a later call that only shows it
		// will display the most recent string.
		bel_label.gameObject.SetActive (visibel);
		bel_label.text = _str;
	
	}

	// 上下
	public void UpAndDown(){
		// Shows both arrow layers together and hides the frame and skill buttons 01 and 02.
		guide_go02.SetActive (true);
		guide_go.SetActive (true);
		guide_button.SetActive(false);
		skillButton02.SetActive (false);
		skillButton01.SetActive (false);
		UITweener[] tweeners=guide_go.GetComponentsInChildren<UITweener>();
		UITweener[] tweeners02=guide_go02.GetComponentsInChildren<UITweener>();
		// Tweeners of the two layers are paired by index, with guide_go's count setting the loop
		// length, so both layers restart from their first frame in step.
		for(int i=0;i<tweeners.Length;i++){
			tweeners[i].ResetToBeginning();
			if(tweeners02[i]!=null){
				tweeners02[i].ResetToBeginning();
			}
		}
        // The layout is the same as ArrowGuide(1): the container is turned -90 degrees and the
        // hand sits at y -41 with a 35 degree tilt.
        guide_go.transform.localEulerAngles = angle * 1;
		guide_hand.localPosition=new Vector3(0,-41.0f,0);
		guide_hand.localEulerAngles =new Vector3(0,0,35.0f);
		handTp.from.y = -41;
		handTp.to.y = -41;
	}
	//引导
	public void GuideButton(int i=0){
		// Hides both arrow layers and shows the frame. The value of i picks the frame position and
		// the only skill button left active.
		guide_go02.SetActive (false);
		guide_go.SetActive (false);
		guide_button.SetActive(true);
        // Cases 0, 1 and 2 show buttons 02, 01 and 03 at frame y -155, -40 and -270. Cases 3, 4
        // and 5 show 04, 05 and 06 at y -40, -155 and -270. For example, i = 4 moves the frame to
        // (305, -155) and shows only Button_Skill05. Any other value leaves the frame and buttons
        // where they were.
        switch (i) {
            case 2:
                guide_button.transform.localPosition = new Vector3(305, -270, 0);
                skillButton02.SetActive(false);
                skillButton01.SetActive(false);
                skillButton03.SetActive(true);
                skillButton05.SetActive(false);
                skillButton04.SetActive(false);
                skillButton06.SetActive(false);
                break;
            case 1:
				guide_button.transform.localPosition=new Vector3(305,-40,0);
				skillButton02.SetActive (false);
				skillButton01.SetActive (true);
				skillButton03.SetActive (false);
                skillButton05.SetActive(false);
                skillButton04.SetActive(false);
                skillButton06.SetActive(false);
				break;
			case 0:
				guide_button.transform.localPosition=new Vector3(305,-155,0);
				skillButton02.SetActive (true);
				skillButton01.SetActive (false);
				skillButton03.SetActive (false);
                skillButton05.SetActive(false);
                skillButton04.SetActive(false);
                skillButton06.SetActive(false);
				break;
           
            case 3:
                guide_button.transform.localPosition = new Vector3(305, -40, 0);
                skillButton05.SetActive(false);
                skillButton04.SetActive(true);
                skillButton06.SetActive(false);
                skillButton02.SetActive(false);
                skillButton01.SetActive(false);
                skillButton03.SetActive(false);
                break;
            case 4:
				guide_button.transform.localPosition=new Vector3(305,-155,0);
                skillButton05.SetActive(true);
                skillButton04.SetActive(false);
                skillButton06.SetActive(false);
                skillButton02.SetActive(false);
                skillButton01.SetActive(false);
                skillButton03.SetActive(false);
				break;
            case 5:
                guide_button.transform.localPosition = new Vector3(305, -270, 0);
                skillButton05.SetActive(false);
                skillButton04.SetActive(false);
                skillButton06.SetActive(true);
                skillButton02.SetActive(false);
                skillButton01.SetActive(false);
                skillButton03.SetActive(false);
                break;
        }
	}
}
