using UnityEngine;

public class HUDFPS : MonoBehaviour {
 
    public float updateInterval = 0.5F;
 
    private float accum   = 0; // FPS accumulated over the interval
    private int   frames  = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    
    void Start()
    {
        
        timeleft = updateInterval; 
    } 

    void Update() 
    {
        timeleft -= Time.deltaTime;
            // Adds the timeScale-scaled instant rate; the average over the interval is what gets
            // shown.
            accum += (Time.timeScale) / Time.deltaTime;

        ++frames;
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS",fps);
            gameObject.GetComponent<UILabel>().text = format;

            // Resets at the interval length, dropping any overshoot from the last frame.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
