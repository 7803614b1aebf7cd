/*
 * Floating HUD that follows an enemy's head on screen and shows two fill bars. One shows the
 * player's remaining shots and the other cycles over the enemy's attack duration. It does nothing
 * until shotByPlayerEnemy is assigned.
 */
using UnityEngine;

public class UIFightStar : UIScene
{
    Transform _trans;
    public Vector3 targetTrans;
    float timer=0;
    UISprite hpSprite, mpSprite;
    public ShotByPlayerEnemy shotByPlayerEnemy;
    public PlayerShooting playerShoot;//弹药库

    [SerializeField]
    private Camera uiCamera;

    protected override void Start()
    {
        base.Start();
        _trans = transform;
        hpSprite = Global.FindChild(_trans, "Sprite_HP").GetComponent<UISprite>();
        mpSprite = Global.FindChild(_trans, "Sprite_MP").GetComponent<UISprite>();
        timer = 0;
    }

    protected override void Update()
    {
        if (shotByPlayerEnemy != null)
        {
            // Projects the head through the main camera to screen space, then back through the UI
            // camera, and sets z to 0 so the HUD sits on the UI plane.
            Vector3 screenPos = Camera.main.WorldToScreenPoint(shotByPlayerEnemy.GetHeadPosition());
            Vector3 pos = uiCamera.ScreenToWorldPoint(screenPos);
            transform.position = new Vector3(pos.x, pos.y, 0);
            ChangeBossHpOrMp(true);
            ChangeBossHpOrMp(false);
        }
    }

    public void ChangeBossHpOrMp(bool isHp = true)
    {
        if (isHp)
        {
            // Fraction of the standard shot count still unused. For example, a standard count of
            // 10 with 3 shots fired gives 0.7.
            hpSprite.fillAmount = (float)(playerShoot.GetStandardShotCount() - playerShoot.GetShotCount()) / (float)playerShoot.GetStandardShotCount();
        }
        else
        {
            // Fills from 0 to 1 over one attack duration and then starts again. For example, a 2 s
            // duration at 1 s gives 0.5.
            timer += Time.deltaTime;
            mpSprite.fillAmount = timer / shotByPlayerEnemy.GetAttackDurationTime();
            if (timer >= shotByPlayerEnemy.GetAttackDurationTime())
            {
                timer = 0;
            }
        }
    }
    void OnDisable()
    {
        timer = 0;
    }
}
