/*
 * On start, pushes rigidbody children outward with a random spin, plays the break sound at the box
 * and destroys the box after _delay seconds.
 */
using UnityEngine;

/// <summary>
/// Broken box DestoryGameObject
/// </summary>
public class BrokenBox : MonoBehaviour 
{
	//the Sound of broken box
	[SerializeField]
	private AudioClip  _brokenSound;
	//The delay time
	[SerializeField]
	private float      _delay;
	//whether broken into pebbles
	[SerializeField]
	private bool       _destroyChildren;
	//when broken apart, how much to scatter the pieces
	[SerializeField]
	private float      _pushChildAmount;

	void Start () 
	{			
		// Children are copied first because DetachChildren empties the list; detached pieces
		// outlive the box.
		var preChildren = new Transform[transform.childCount];
		for(int i = 0; i < transform.childCount; i++)
			preChildren[i] = transform.GetChild(i);
		if(!_destroyChildren) 
			transform.DetachChildren();
			
		for(int i = 0; i < preChildren.Length; i++)
		{
			if(preChildren[i].rigidbody && _pushChildAmount != 0)
			{
				// The push grows with each piece's offset: a piece 2 units out with
				// _pushChildAmount 50 gets a force of 100.
				Vector3 forceDir = preChildren[i].position - transform.position;
				preChildren[i].rigidbody.AddForce(forceDir * _pushChildAmount, ForceMode.Force);
				preChildren[i].rigidbody.AddTorque(Random.insideUnitSphere, ForceMode.Force);
			}
		}
		
		if(_brokenSound)
			AudioSource.PlayClipAtPoint(_brokenSound, transform.position);
		
		Destroy(gameObject, _delay);
	}
}
