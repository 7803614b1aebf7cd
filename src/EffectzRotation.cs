/*
 * Flies and spins an effect for three seconds, then destroys it. Each frame its angles grow by
 * their speeds and are added to Go's rotation, so the spin speeds up.
 */
using UnityEngine;

public class EffectzRotation : MonoBehaviour
{

    public float x;

    public float y;

    public float z;

    public int Fly_speed;
    public float x_speed;

    public float y_speed;

    public float z_speed;
    public GameObject Go;

    public Transform pb1;

    public float pb1_x;

    public float pb1_y;

    public float pb1_z;

    public Transform Pb2;

    public float pb2_x;

    public float pb2_y;

    public float pb2_z;
    void Update()
    {
        x += x_speed * Time.deltaTime;
        y += y_speed * Time.deltaTime;
        z += z_speed * Time.deltaTime;
        // Steps along the player's forward vector at Fly_speed units per second.
        transform.Translate(MissionManager.instance.inGame.Player.transform.forward * Time.deltaTime * Fly_speed);
        Go.transform.eulerAngles += new Vector3(x, y, z);

    }

    void Start()
    {
        Destroy(gameObject, 3f);
    }
}
