/*
 * Once the runner is within a speed-scaled range, pushes the object each frame by 10 units per
 * second along the runner's backward vector, applied in this object's local space. It destroys the
 * object once it is 3 or more units behind the runner.
 */
using UnityEngine;

public class AnimationControl70009 : MonoBehaviour 
{
	[SerializeField]
	private float _distance;

	[SerializeField]
	private float standard_velocity;

	void Update () 
	{
		if(!MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0 )
		{
			float speed = MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed;
			float distance = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position, MissionManager.instance.inGame.Player.transform.forward);

			if(distance > 0 && Mathf.Abs(distance) <= _distance * speed / standard_velocity)
			{
				this.transform.Translate(Time.deltaTime * (-MissionManager.instance.inGame.Player.transform.forward).normalized * 10);
			}

			if(distance <= -3)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
