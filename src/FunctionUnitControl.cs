/*
 * While the pet skill flag is on, the player is not sliding, and this object is at most 200 units
 * ahead along the player's forward axis, it reacts to the current pet's skill type. Type 2301
 * swaps it for a spawned m_coin copy, and 2302 just hides it.
 */
using UnityEngine;

public class FunctionUnitControl : MonoBehaviour {

	private bool m_disappear_f;

	private SkillControl m_skill_control;

	private float m_distance;

	[SerializeField]
	private GameObject m_coin;
	private ActorInfo m_pet;

	// Use this for initialization
	void Start () {
		m_skill_control = MissionManager.instance.inGame.Player.GetComponent<SkillControl>();
		m_pet = Account.instance.getCurrentPet();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_skill_control != null)
		{
			m_disappear_f = m_skill_control.getPetSkill();
		}

		// This is the signed distance along the player's forward axis; negative means behind,
		// which also passes the <=200 test.
		m_distance = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position,
		                         MissionManager.instance.inGame.Player.transform.forward);
	    if(m_disappear_f==true && m_distance<=200 && 
	       MissionManager.instance.inGame.Player.MoveModel.MoveState != PlayerMoveModel.State.Landslide && MissionManager.instance.inGame.Player.MoveModel.MoveState != PlayerMoveModel.State.SlopeLaneSlide
	       && m_pet!=null)
		{
			if(m_pet.getSkillType()==2301)
			{
				GameObject coin = Instantiate(m_coin,this.transform.position,Quaternion.identity);
				if(coin!=null)
					gameObject.SetActive(false);
			}
			else if(m_pet.getSkillType()==2302)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
