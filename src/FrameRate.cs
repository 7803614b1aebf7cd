/*
 * Shows a frames-per-second label while ShowFPS is set. Update counts frames and, once more than
 * updateInterval seconds of real time have passed, divides the count by the elapsed time and
 * starts counting again; OnGUI draws the latest value. The object is kept across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameRate : MonoBehaviour
{
    private Text framRate;

    public float updateInterval = 0.1f;

    private float lastInterval;

    private int frames = 0;

    private float fps;

    public bool ShowFPS = false;

    GUIStyle labelStyle;
    // Use this for initialization
    void Start()
    {
        labelStyle = new GUIStyle();
        labelStyle.fontSize =40;
        

        DontDestroyOnLoad(gameObject);
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {
        if (ShowFPS)
        {
            // Green above 30 FPS, yellow above 15, and red at 15 or below.
            if (fps > 30)
            {
                labelStyle.normal.textColor = Color.green;                
            }
            else if (fps > 15)
            {
                labelStyle.normal.textColor = Color.yellow;
            }
            else
            {
                labelStyle.normal.textColor = Color.red;
            }
            GUILayout.Label("FPS:" + fps.ToString("f0"), labelStyle);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ShowFPS)
        {
            ++frames;

            float timeNow = Time.realtimeSinceStartup;

            if (timeNow > lastInterval + updateInterval)
            {
                // For example, 12 frames over 0.2 seconds gives 60. Real time is used, so
                // Time.timeScale does not change the result.
                fps = frames / (timeNow - lastInterval);

                frames = 0;

                lastInterval = timeNow;
            }
        }
    }
}
