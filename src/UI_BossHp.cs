/*
 * Drives a boss health bar made of two sprites. ChangeValue sets the front sprite's width as a
 * fraction of the width measured in Awake, and a coroutine copies that width to the second sprite
 * about a second later, so the second bar lags behind.
 */
using UnityEngine;
using System.Collections;

public class UI_BossHp: MonoSingleton<UI_BossHp> {
    private float value = 1.0f;
    private Transform _trans;

    public UISprite foreGround;
    public UISprite foreGround2;
    private int maxWidth;
    
    public bool show;

    public float Value {
        get { return value; }
        set{
            // Non-positive values are ignored, so the stored value always stays above zero.
            if(value > 0) {
                this.value = value;
            }
        }
    }

    void Awake() {
        _trans = transform;

        maxWidth = Global.FindChild<UISprite>(transform, "Sprite_Forground").width;

        Hide(false);
    }

    public void Reset() {
        value = 1.0f;
    }

    public void ChangeValue(float value) {
        foreGround.width = (int)(maxWidth * value);

        StartCoroutine(Countdown());
    }

    IEnumerator Countdown() {
        float timer = 1f;
        while(timer >= 0f) {
            yield return 1;
            timer -= Time.deltaTime;
        }
        foreGround2.width = foreGround.width;
    }

    public void Hide(bool visible) {
        Global.HideOrAppear(_trans, visible);
        show = visible;
    }
}
