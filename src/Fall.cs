using UnityEngine;

public class Fall : MonoBehaviour {


	private MeshRenderer uv;
	// Use this for initialization
	void Start () {
		uv = this.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		uv.material.mainTextureOffset += new Vector2(0,1)*Time.deltaTime;
	}
}
