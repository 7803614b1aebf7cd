/*
 * Opens when the player touches it. Each frame it raycasts upward for a ClayPlatform collider and
 * reparents itself onto that collider, at local x 0 and z 1 and facing against the collider's
 * parent. On contact with the Player-tagged collider it plays open, shows the coin, clears the
 * finish marker's Win.win flag and loads SettlementUI additively two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Open : MonoBehaviour {

    public Animation m_animation;
    RaycastHit hit;

    public GameObject coin;
    void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag =="Player")
        {
            m_animation.enabled = true;
            m_animation.Play("open");
            coin.SetActive(true);
            MissionManager.instance.instanceTheFinishMarks.GetComponent<Win>().win = false ;
            StartCoroutine("Win");
        }
    }
    IEnumerator Win() {
        yield return new WaitForSeconds(2f);
        Application.LoadLevelAdditive("SettlementUI");          
    }
	// Use this for initialization
	void Start () {
        m_animation.enabled = false;
	}


	// Update is called once per frame
	void Update () {
        int layerMask = 1 << LayerMask.NameToLayer("ClayPlatform");
        if (Physics.Raycast(gameObject.transform.position, Vector3.up, out hit, 10000f, layerMask))
        {
        gameObject.transform.parent = hit.collider.gameObject.transform;
        gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y, 1f);
        gameObject.transform.forward = -hit.collider.gameObject.transform.parent.forward;
        }
    }
}
