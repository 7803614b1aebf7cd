using UnityEngine;

public class anim80101 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.eulerAngles += new Vector3(0, 70 * Time.deltaTime, 0);
    }
}
