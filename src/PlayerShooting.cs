/*
 * Handles tap-to-shoot input while the player is in the shooting mode. Each frame Update checks
 * the mission pause flag and a cooldown. Shooting then reads a click or touch and casts a ray from
 * the main camera, calling BeShot on any BeShotEnemyControl it hits on an object tagged Shoot. A
 * first-run tutorial, keyed by the PlayerPrefs int oneshot, pauses the mission shortly after
 * enabling and lets one shot through while paused; that shot closes the prompt, unpauses and
 * stores oneshot as 1. GunEfi turns the gun flash objects back off 0.2 seconds after each shot.
 */
using Fennerel;
using UnityEngine;
using System.Collections;
public class PlayerShooting : ElementViewComponent<Player>
{

    /// <summary>
    /// Countdown in seconds until the next shot is allowed; CanShoot lowers it each frame and every
    /// shot resets it to shootIntervalTime.
    /// </summary>
    private float _shootIntervalTime;

    [SerializeField]
    private float shootIntervalTime;

    [SerializeField]
    private GameObject shootingEffects;

    [SerializeField]
    private int standardShotCount = 3;

    public bool Shoot;
    private ShotByPlayerEnemy enemy;

    private int shotCount = 0;

    /// <summary>
    /// Cleared for the first 0.2 seconds of the tutorial coroutine, so CanShoot refuses shots until
    /// the prompt appears.
    /// </summary>
    private bool canShot = true;
    
    void OnEnable()
    {
        _shootIntervalTime = shootIntervalTime;
        
        // Zero lets the first frame after enabling fire at once.
        _shootIntervalTime = 0;

        StartCoroutine(IENovice());
    }

    public void ExitShootState() { 
    }

    IEnumerator IENovice()
    {
        // The tutorial runs only while oneshot is still 0, which is until the first tutorial shot
        // stores 1.
        if (PlayerPrefs.GetInt("oneshot",0) == 0)
        {
            canShot = false;
            yield return new WaitForSeconds(0.2f);
            canShot = true;
            // While paused, Update skips the cooldown and calls Shooting directly, so the tutorial
            // shot can still fire.
            MissionManager.m_pause = true;
            MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowLablePetPrompt("点击怪物进行射击");
            Umeng.Analytics.Event("1203");  //小怪指点
        }
        else
        {
            yield return null;
        }
    }

    void Update()
    {
        if (!MissionManager.m_pause)
        {
            if (CanShoot())
            {
                Shooting();
            }
            else
            {
                // Cleared during cooldown, so the true value set by a shot lasts until the next
                // frame where CanShoot fails.
                Shoot = false;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("oneshot", 0) == 0)
            {
                Shooting();
            }
        }
    }
    private void Shooting() {
        // Fires on a mouse press or on any touch not in its Ended phase, so a held touch fires
        // again each time the cooldown runs out.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Ended))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Shoot = true;
            AudioManager.instance.PlayShot();
            FlyItemModle flyItemModel = Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>();
            if (flyItemModel != null && flyItemModel.gun1Efi != null)
            {
                flyItemModel.gun1Efi.SetActive(true);
            }
            if (flyItemModel != null && flyItemModel.gun2Efi != null)
            {
                flyItemModel.gun2Efi.SetActive(true);
            }
            StartCoroutine(GunEfi());
            // The first shot taken while oneshot is 0 ends the tutorial: it hides the prompt,
            // resumes the mission and marks the tutorial done.
            if (PlayerPrefs.GetInt("oneshot", 0) == 0)
            {
                MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").CloseLablePetPrompt();
                MissionManager.m_pause = false;
                PlayerPrefs.SetInt("oneshot", 1);
            }
            RaycastHit hit;
            // Range is 1000; the hit must be tagged Shoot and carry BeShotEnemyControl, otherwise
            // the shot still plays sound and flash but damages nothing.
            if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject.tag == "Shoot")
            {
                BeShotEnemyControl beShotEnemy = hit.collider.GetComponent<BeShotEnemyControl>();
                if(beShotEnemy !=null)
                {
                    beShotEnemy.BeShot();
                    // The impact effect is spawned at the hit point and destroyed after 0.3
                    // seconds.
                    GameObject effect = Instantiate(shootingEffects, hit.point, Quaternion.identity);
                    if (effect != null)
                    {
                        Destroy(effect, 0.3f);
                    }
                }
            }

            // The cooldown restarts whether or not anything was hit.
            _shootIntervalTime = shootIntervalTime;
        }
    }
    IEnumerator GunEfi()
    {
        yield return new WaitForSeconds(0.2f);
        FlyItemModle flyItemModel = Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>();
        if (flyItemModel != null && flyItemModel.gun1Efi != null)
        {
            flyItemModel.gun1Efi.SetActive(false);
        }
        if (flyItemModel != null && flyItemModel.gun2Efi != null)
        {
            flyItemModel.gun2Efi.SetActive(false);
        }
    }

    private bool CanShoot()
    {

        // Lowers the countdown as a side effect, so it must run once per frame. For example, with
        // an interval of 0.5 at 60 fps, about 30 frames pass after a shot before it returns true.
        // The countdown keeps running even while canShot is false.
        return (_shootIntervalTime -= Time.deltaTime) <= 0.0f && canShot;
    }

    public int GetShotCount() { 
        return this.shotCount;
    }

    public int GetStandardShotCount() { 
        return this.standardShotCount;
    }

}
