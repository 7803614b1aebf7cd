/*
 * Drives a portal's effects from the player's distance along the player's forward axis: within 75
 * units it plays one clip each frame, and within 5 it hides both renderers. Anim plays another
 * clip and shows both renderers again.
 */
using UnityEngine;

public class transitionanim : MonoBehaviour
{
    [SerializeField] Animation Effect_00;

    [SerializeField] Transform innerPoint;

    [SerializeField] MeshRenderer mash;

    [SerializeField] MeshRenderer bonusPortalT;

    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        // The player is read once at start; if it is null, Update does nothing.
        player = MissionManager.instance.inGame.Player;
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null && innerPoint != null)
        {
            // This is the signed distance along the player's facing; Abs lets points just behind
            // count too, so a value of -3 also hides the renderers.
            float distance = Vector3.Dot(innerPoint.position - player.transform.position, player.transform.forward);
            if (Mathf.Abs(distance) <= 75)
            {
                Effect_00.Play("Effect_06T");
            }
        }

        if (player != null && innerPoint != null)
        {
            float distance = Vector3.Dot(innerPoint.position - player.transform.position, player.transform.forward);
            if (Mathf.Abs(distance) <= 5)
            {
                mash.enabled = false;

                bonusPortalT.enabled = false;
            }
        }
    }

    public void Anim()
    {
        Effect_00.Play("Effect_06a");

        mash.enabled = true;

        bonusPortalT.enabled = true;
    }

}
