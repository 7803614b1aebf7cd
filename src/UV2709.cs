/*
 * Makes a mesh flash red by swinging its material alpha between 0 and 1 while scrolling its
 * texture upward.
 */
using UnityEngine;

public class UV2709 : MonoBehaviour
{
    MeshRenderer _renderer;

    float alpha = 1f;
    bool _rising;
    // Start is called before the first frame update
   

    private void Start()
    {     
        _renderer = this.GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {        





        // Direction flips only once alpha passes a bound; at 8 per second, one full swing takes
        // about an eighth of a second.
        if (alpha <= 0f)
        {
            _rising = true;
        }

        if (alpha >= 1f)
        {
            _rising = false;
        }

        if (_rising==true)
        {

            alpha += 8f * Time.deltaTime;
        }

        if (_rising==false)
        {
            alpha -= 8f * Time.deltaTime;
        }
        // Reading material gives this renderer its own material instance.
        _renderer.material.color = new Color(1, 0, 0,  alpha);

        _renderer.material.mainTextureOffset += new Vector2(0f, 1f * Time.deltaTime);


    }
}
