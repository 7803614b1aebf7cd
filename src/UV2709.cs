using UnityEngine;

public class UV2709 : MonoBehaviour
{
    MeshRenderer uv;

    float speed = 1f;
    bool _colo;
    // Start is called before the first frame update
   

    private void Start()
    {     
        uv = this.GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {        





        if (speed <= 0f)
        {
            _colo = true;
        }

        if (speed >= 1f)
        {
            _colo = false;
        }

        if (_colo==true)
        {

            speed += 8f * Time.deltaTime;
        }

        if (_colo==false)
        {
            speed -= 8f * Time.deltaTime;
        }
        uv.material.color = new Color(1, 0, 0,  speed);

        uv.material.mainTextureOffset += new Vector2(0f, 1f * Time.deltaTime);


    }
}
