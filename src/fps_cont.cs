/*
 * Each frame, saves the rounded instantaneous frame rate as text under a PlayerPrefs key.
 */
using UnityEngine;

public class fps_cont : MonoBehaviour
{
    private float fps;
    
    void Update()
    {
        // A frame of 0.02 seconds gives 50 frames per second.
        fps = 1.0f / Time.deltaTime;
        fps = Mathf.Round(fps);
        
        // Save FPS to PlayerPrefs
        PlayerPrefs.SetString("current_fps", fps.ToString());
    }
}
