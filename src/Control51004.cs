using UnityEngine;

public class Control51004 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float distance = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position,
		                             MissionManager.instance.inGame.Player.transform.forward);
		if(distance < -20.0f)
		{
			Destroy(this.gameObject);
		}
	}
}
