/*
 * Places one power-up each time its LevelComponent becomes active, keeping power-ups spaced along
 * the run, and returns the object to EffectManager when disabled. The spacing is enforced across
 * all spawn points through the shared model's LastPowerUpSpawnDistance.
 */
using UnityEngine;
using System.Collections.Generic;
public class PowerUpSpawnPoint : MonoBehaviour {
	LevelComponent _levelComponent;
	[SerializeField]
	private List<string>		_powerups;
	[SerializeField]
	private float 				_seperationDistance;
	private GameObject			_currentPowerupObject;
    private Transform _transform;

    void Awake()
	{
		if (_levelComponent == null)
		{
			_levelComponent = GetComponent<LevelComponent>();
		}
		_levelComponent.OnBecomeActive += OnBecomeActive;

        _transform = transform;
	}
	
	void OnDestroy()
	{
		_levelComponent.OnBecomeActive -= OnBecomeActive;
	}
	
	void OnDisable()
	{
		if (!EffectManager.IsQuiting && _currentPowerupObject != null)
		{
			EffectManager.Instance.FreeObject(_currentPowerupObject.name, _currentPowerupObject);
			_currentPowerupObject = null;
		}
	}
	
	void OnBecomeActive(InfiniteLevel infiniteLevel)
	{
		InfiniteLevelModel levelModel = infiniteLevel.Model;
		
		float totalDistance = levelModel.TotalDistance;
		// Spawns when none has been placed yet (value 0) or when the run has gone more than
		// _seperationDistance since the last one. Example: with a gap of 200 and the last at 300,
		// a spawn happens at 550 but not at 450.
		if (levelModel.LastPowerUpSpawnDistance == 0.0f || totalDistance - levelModel.LastPowerUpSpawnDistance > _seperationDistance)
		{
			if (_powerups.Count > 0)
			{
				// Picks an entry with a 0–99 roll modulo the list size. The object is renamed to
				// its key so that FreeObject returns it under that same key.
				int powerupIndex = (UnityEngine.Random.Range(0, 100) % _powerups.Count);
                _currentPowerupObject = EffectManager.Instance.CreateObject(_powerups[powerupIndex]);
                _currentPowerupObject.transform.position = _transform.position;
                _currentPowerupObject.transform.rotation = _transform.rotation;
                _currentPowerupObject.name = _powerups[powerupIndex];
				levelModel.LastPowerUpSpawnDistance = totalDistance;
			}
		}
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 1f);
        Gizmos.color = Color.white;
    }
}
