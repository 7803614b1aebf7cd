using UnityEngine;

public class Fall : MonoBehaviour {


	private MeshRenderer _renderer;
	// Use this for initialization
	void Start () {
		_renderer = this.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		_renderer.material.mainTextureOffset += new Vector2(0,1)*Time.deltaTime;
	}
}
