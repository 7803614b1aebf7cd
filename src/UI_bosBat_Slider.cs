/*
 * Timing slider. StartMove shows it and runs a coroutine that sweeps the thumb back and forth
 * until the mouse button is pressed, checks whether the thumb lies inside the centred range
 * sprite, stores the result in bingo and hides the slider a second later. TimeOut, scheduled 5
 * seconds after StartMove, clears bingo, stops the coroutines and hides it.
 */
using UnityEngine;
using System.Collections;

public class UI_bosBat_Slider : MonoSingleton<UI_bosBat_Slider> {
    UISprite spr_Range;

    Transform trans_thumb;

    public bool bingo = false;

    bool touch = false;

    public float speed = 5f;

    bool isRight = true;

    void Awake () {
        spr_Range = Global.FindChild<UISprite>(transform, "Sprite_Range");
        trans_thumb = Global.FindChild(transform, "Sprite_Thumb").transform;
    }

	// Use this for initialization
	void Start () {
        Global.HideOrAppear(transform, false);
	}

    public void StartMove() {
        Global.HideOrAppear(transform, true);

        StopCoroutine(Move());
        StartCoroutine(Move());

        Invoke("TimeOut", 5f);
    }

    IEnumerator Move () {
        while(!touch) {
            Vector3 thumbPos = trans_thumb.localPosition;
            // Moves speed times 2 units per frame, 10 at the default speed of 5, with no deltaTime
            // scaling.
            thumbPos.x += MoveDir() * speed;
            trans_thumb.localPosition = thumbPos;
            if(Input.GetMouseButtonDown(0)) {
                Check();
                break;
            }
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        Global.HideOrAppear(transform, false);

        yield break;
    }

    float MoveDir() {
        // The direction flips once the thumb passes 115 on either side.
        if(trans_thumb.localPosition.x > 115f) {
            isRight = false;
        }else if(trans_thumb.localPosition.x < -115f) {
            isRight = true;
        }
        return isRight ? 2 : -2;
    }

    void Check() {
        // A hit needs the thumb within half the range width of the centre, e.g. width 60 accepts
        // |x| < 30.
        if (Mathf.Abs(trans_thumb.localPosition.x) < spr_Range.width * 0.5f) {
            bingo = true;
        } else {
            bingo = false;
        }
    }

    public void TimeOut () {
        bingo = false;
        StopAllCoroutines();
        Global.HideOrAppear(transform, false);
    }
}
