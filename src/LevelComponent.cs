/*
 * Describes a level piece that can be pooled and spawned. ID and Type identify it, while whether
 * it may spawn and how likely it is are delegated to AppearanceRules and AppearanceProbability
 * components on the same GameObject, each looked up the first time it is needed.
 * RefreshStaticColliders fills StaticColliders with every child collider that has no Rigidbody of
 * its own, and AddRigidbodiesToStaticColliders then gives each one a kinematic Rigidbody, so the
 * refresh must run first for that list to be current. Two instances compare equal when both are
 * exactly LevelComponent and share the same ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelComponent : MonoBehaviour
{
	[HideInInspector][SerializeField]                       public string ID;
	
	// This gameobject type is used for LevelComponents that can appear on multiple slots and have to be moved.
	// e.g. current button itemtype is "background", so it can appear any any background slot of a level.
	[SerializeField]                                        public ObjectType Type;	
	[SerializeField]                                        public List<Collider> StaticColliders;
	
	private AppearanceRules _appearanceRules;
	private AppearanceProbability _probability;
	
	public  Action<InfiniteLevel> OnInstantiate = (InfiniteLevel a) => { };
	public Action<InfiniteLevel> OnBecomeActive = (InfiniteLevel a) => { };
	
	
	[SerializeField]                                        public int PoolSize = 5;


    public bool CanSpawn(InfiniteLevelModel infinitLevel, Component targetComponent)
    {
        // The lookup runs once and the result is cached, so the AppearanceRules component must
        // already be on this GameObject by the first call.
        if (_appearanceRules == null)
        {
            _appearanceRules = transform.GetComponent<AppearanceRules>();
        }

        return _appearanceRules.CanSpawn(infinitLevel, targetComponent);
    }
	
	
    public float GetProbability(LevelDifficulty difficulty)
    {
        if (_probability == null)
        {
            _probability = transform.GetComponent<AppearanceProbability>();
        }

        return _probability.GetProbability(difficulty);
    }


    public void AddRigidbodiesToStaticColliders()
    {
        foreach (var collider in StaticColliders)
        {
            // Adds a Rigidbody only where none exists; setting it kinematic keeps physics from
            // moving the collider.
            var rigidbody = collider.gameObject.GetComponentAndCreateIfNonExist<Rigidbody>();
            rigidbody.isKinematic = true;
        }
    }


    [FunctionCaller("Refresh Static Colliders")]
    public void RefreshStaticColliders()
    {
        if (StaticColliders == null)
        {
            StaticColliders = new List<Collider>();
        }

        StaticColliders.Clear();

        // Passing true also collects colliders on inactive children.
        var childColliders = GetComponentsInChildren<Collider>(true);

        foreach (var childCollider in childColliders)
        {
            var rigidbody = childCollider.GetComponent<Rigidbody>();
            
            if (rigidbody == null)
            {
                StaticColliders.Add(childCollider);
            }
        }
    }

    
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // This is an exact type match, so an instance of a subclass never equals a LevelComponent,
        // even with the same ID.
        if (obj.GetType() != typeof(LevelComponent))
        {
            return false;
        }

        var that = obj as LevelComponent;

        return (ID == that.ID);
    }
}
