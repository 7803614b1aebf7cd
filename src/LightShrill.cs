/*
 * Jitters a light at random intervals, moving its local position within a ±valueX/Y/Z box and
 * picking an intensity between lightMIN and lightMAX.
 */
using UnityEngine;

public class LightShrill : MonoBehaviour {

	public float valueX;
	public float valueY;
	public float valueZ;
    public float lightMIN;
    public float lightMAX;

    public float maxValue = 0f;
    private float period = 0f;
	
	// Update is called once per frame
	void Update () {

        period += Time.deltaTime;
        // With maxValue at 0, any frame with positive delta time passes, so the light changes
        // every frame. The object must also carry a Light component.
        if (period > maxValue)
        {
            period = 0f;

            float v_x = Random.Range(-valueX, valueX);
		    float v_y = Random.Range(-valueY, valueY);
	        float v_z = Random.Range(-valueZ, valueZ);
            float light = Random.Range(lightMIN, lightMAX);

            Vector3 position =  new Vector3(v_x, v_y, v_z);
              
            this.transform.localPosition = position;
            this.GetComponent<Light>().intensity = light;
        }

	}
}
