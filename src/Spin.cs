using UnityEngine;

public class Spin : MonoBehaviour {
    public Vector3 angle;
    private Transform target;

	// Update is called once per frame
	void Update () {
        Rotate();
	}

    void Rotate() {
        if(target == null) {
            target = transform;
        }

        target.localEulerAngles += angle;
    }
}
