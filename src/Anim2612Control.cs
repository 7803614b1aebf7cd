/*
 * Shows a linked object and plays "cave" once the runner is within 90 units short of this object,
 * then hides it and plays "nodown" once the object is more than 50 units behind.
 */
using UnityEngine;

public class Anim2612Control : MonoBehaviour 
{
	[SerializeField]
	private Animation _anim;

	[SerializeField]
	private GameObject gameobject;

	private bool isTrigger;
	
	// Use this for initialization
	void Start () 
	{
		gameobject.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
		// Signed distance along the player's forward axis: positive while this object is still
		// ahead, negative once it has been passed.
		float distance = Vector3.Dot (transform.position - MissionManager.instance.inGame.Player.transform.position, MissionManager.instance.inGame.Player.transform.forward);
		// isTrigger makes each branch fire once per pass.
		if(distance >= 0 && distance <= 90 && !this.isTrigger)
		{
			this.isTrigger = true;
			this._anim.Play("cave");
			gameobject.SetActive(true);
		}
		else if(distance < -50 && this.isTrigger)
		{
			this.isTrigger = false;
			gameobject.SetActive(false);
			this._anim.Play("nodown");
		}
	}
}
