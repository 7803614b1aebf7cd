/*
 * Drives the bear's Animation. Public methods play the roar clip with a sound, the run clip and
 * the flutter clip, and Time20 and Time100 set the flutter clip's speed to 0.2 and 1.
 */
using UnityEngine;

public class StartForWoods : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[SerializeField]
	Animation bearAnim;

	public void Bearshock() {
		bearAnim.Play("roar");
		AudioManager.instance.BearRoar();
	}

	public void Bearrun() {
		bearAnim.Play("run");
	}

	public void Bearspring() {
		bearAnim.Play("flutter");
	}

    public void Time20()
    {
        bearAnim["flutter"].speed = 0.2f;

    }

    public void Time100()
    {
        bearAnim["flutter"].speed = 1f;

    }

	/// <summary>
	/// On disable, detaches the bear from this object's hierarchy and adds a BackwardMonster
	/// component to it.
	/// </summary>
	void OnDisable() {
		bearAnim.transform.parent = null;
		bearAnim.gameObject.AddComponent<BackwardMonster>();
	}
}
