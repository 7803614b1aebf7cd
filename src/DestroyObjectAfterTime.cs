/*
 * Returns a pooled effect object to the EffectManager, keyed by its name, once _duration seconds
 * have accumulated since it was enabled.
 */
using UnityEngine;
using FantasyFramework;

public class DestroyObjectAfterTime : MonoBehaviour {
    
    [SerializeField]
    private float _duration;
    
    private float _deltaTime;
 
     
    void OnEnable()
	{
	    // This is reset on every enable, so a reused pooled object gets its full duration again.
	    _deltaTime = 0.0f;   
    }

	void FixedUpdate ()
    {
        _deltaTime += Time.deltaTime;
        if(_deltaTime >= _duration)
       {
            MonoSingleton<EffectManager>.Instance.FreeObject(gameObject.name,gameObject);
        }
	}
}
