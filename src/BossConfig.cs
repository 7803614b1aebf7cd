/*
 * Asset holding one boss's prefabs, distance, health and numeric id; ID copies the asset name
 * whenever the asset is enabled.
 */
using UnityEngine;

public class BossConfig : ScriptableObject {
	
	[SerializeField]
	public GameObject ModelPrefab;
	
	[SerializeField]
	public GameObject WeaponPrefab;
	
	[SerializeField]
	public float Distance;
	
	[SerializeField]
	public int Health;
	
	[SerializeField]
	public int m_id;
	
	public string ID{ get; private set;}
	void OnEnable(){
		ID = name;
	}
}
