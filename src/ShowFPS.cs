/*
 * Sets a 60 fps target and draws the average frame rate in the top-left corner, colour-coded and
 * refreshed every updateInterval seconds.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    public float updateInterval = 0.5F;

    private float m_FPS;

    private float accum = 0;
    private int frames = 0;
    private float timeleft;

    private GUIStyle titleStyle2 = new GUIStyle();

    void Awake()
    {
        Application.targetFrameRate = 60;
        titleStyle2.fontSize = 80;
        titleStyle2.normal.textColor = Color.green;
    }

    void Start()
    {
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's instant rate. For example, 30 frames of 1/60 s at timeScale 1 add 60
        // each, so 1800 / 30 gives 60 FPS after 0.5 s.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;

            // Below 10 is red, below 30 is yellow, and anything else is green.
            if (fps < 10)
                titleStyle2.normal.textColor = Color.red;
            else
            {
                if (fps < 30)
                    titleStyle2.normal.textColor = Color.yellow;
                else
                    titleStyle2.normal.textColor = Color.green;
            }
            m_FPS = fps;
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

    void OnGUI()
    {
        string strFormat = string.Format("{0:F2} FPS", m_FPS);
        GUI.Label(new Rect(10, 10, 200, 200), strFormat, titleStyle2);
    }
}
