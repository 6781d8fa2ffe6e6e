/*
 * Shows the average frame rate in the attached GUIText, refreshed every updateInterval seconds,
 * and disables itself if no GUIText is present.
 */
using UnityEngine;

[System.Serializable]
public class fps : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private float accum;
    private int frames;
    private float timeleft;

    public virtual void Start()
    {
        if(!GetComponent<GUIText>())
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
        }
        else
            timeleft = updateInterval;

    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums instant frame rates: 30 frames at 1/60 s each, with timeScale 1, give 1800/30 =
        // 60.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if(timeleft <= 0.0f)
        {
            GetComponent<GUIText>().text = (accum / frames).ToString("f2") ;
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
