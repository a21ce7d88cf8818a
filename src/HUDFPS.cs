/*
 * Shows a frame rate in the attached GUIText, averaged over updateInterval seconds and coloured by
 * speed, and disables itself when no GUIText is present.
 */
using UnityEngine;

/// <summary>
/// Heads-Up Display -- Frames Per Second. Attach to any with with a GUIText component to show the FPS.
/// </summary>

[RequireComponent(typeof(GUIText))]
public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum;
    // FPS accumulated over the interval
    private int frames;
    // Frames drawn over the interval
    private float timeleft;

	void Start () 
    {
        if (!GetComponent<GUIText>())
        {
            enabled = false;
            return;
        }
        this.timeleft = updateInterval;
	}

	void Update () 
    {
        this.timeleft -= Time.deltaTime;
        // Adds each frame's instant rate, scaled by timeScale. For example, 30 frames of 1/60 s
        // sum to 1800, and 1800 / 30 gives 60 FPS.
        this.accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            string format =  string.Format("{0:F2} FPS",fps);
            GetComponent<GUIText>().text = format;
            // Below 10 shows red, 10 up to 30 shows yellow, and 30 or more shows green.
            if (fps < 10)
                GetComponent<GUIText>().material.color = Color.red;
            else if (fps < 30)
                GetComponent<GUIText>().material.color = Color.yellow;
            else
                GetComponent<GUIText>().material.color = Color.green;

            this.timeleft = updateInterval;
            this.accum = 0;
            this.frames = 0;
        }
	}
}
