/*
 * Pulses the alpha of a serialized material between 0 and 1 at speed units per second, tinting it
 * yellow during a boss mission and red otherwise.
 */
using UnityEngine;

public class effect_00anim : MonoBehaviour
{
    [SerializeField]
    Material Effect_00;

    float alpha;

    bool fading;

    public float speed = 1f;


    // Start is called before the first frame update
    void Start()
    {
        // Starts fully transparent red; every renderer sharing this material shows the change.
        Effect_00.color = new Color(1f,0,0,0);
     
    }

    // Update is called once per frame
    void Update()
    {

        if (alpha >= 1)
        {
            fading = true;
          
        }
        if (alpha <= 0)
        {
            fading = false;
        }

        if (fading==true)
        {
            alpha -= speed * Time.deltaTime;
        }
        else
        {
            alpha += speed * Time.deltaTime;
        }

        // The mission is checked every frame, so the tint follows a change of mission type without
        // a restart.
        if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
        {
            Effect_00.color = new Color(1f, 1, 0, alpha);
        }
        else
        {
            Effect_00.color = new Color(1f, 0, 0, alpha);
        }

    }
}
