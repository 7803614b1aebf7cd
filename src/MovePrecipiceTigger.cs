/*
 * Drives the attached Animator. A Player entering the trigger sets Move to 1, and Restor sets it
 * back to 0. Every frame, animator speed is 0 while MissionManager.m_pause is set and 1 otherwise.
 */
using UnityEngine;

public class MovePrecipiceTigger : MonoBehaviour {

    public GameObject EiffectForGameobject;
    Animator _anim;
	// Use this for initialization
	void Start () {
        _anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (MissionManager.m_pause)
        {
            _anim.speed = 0;
        }
        else
        {
            _anim.speed = 1;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.GetComponent<Player>() != null)
        {
            _anim.SetInteger("Move", 1);
        }
    }

    void Restor()
    {
        _anim.SetInteger("Move", 0);
    }
}
