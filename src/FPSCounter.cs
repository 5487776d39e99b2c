/*
 * Measures frame rate by averaging each frame's instantaneous fps over windows of updateInterval
 * seconds of unscaled time, and publishes each window's mean in currentFps. The instance registers
 * itself statically in Start. Callers copy currentFps into a sample list with AddSampledFramerate.
 * SaveScoreToFile then averages those samples and appends one timestamped line to a text file.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FPSCounter : MonoBehaviour
{

    [SerializeField]
    private bool activateMinMax;

    /// <summary>
    /// Stays null until a Start has run; if several counters exist, the last one to start is
    /// returned.
    /// </summary>
    private static FPSCounter _instance;
   
    public float updateInterval = 0.5F;

    private float _accum;

    private int _frames;

    private float _timeleft;

    public float currentFps;

    private List<float> SampledFrameRate = new List<float>();

    private float maxFps = -9999;
    private float minFps = 9999;

    public static FPSCounter GetInstance()
    {
        return _instance;
    }

    private void Start()
    {
        _instance = this;
        _timeleft = updateInterval;
    }

    private void Update()
    {
        _timeleft -= Time.unscaledDeltaTime;
        // This sums the instantaneous fps on real time, so a pause does not stop it. With 20 ms
        // frames, each frame adds 50.
        _accum += 1 / Time.unscaledDeltaTime;

        _frames++;

        if (_timeleft <= 0.0)
        {
            // This is the mean of per-frame rates, not frames divided by time. For example, frames
            // of 20, 20 and 25 ms give (50 + 50 + 40) / 3 ≈ 46.7.
            float fps = _accum / _frames;

            currentFps = fps;
          
            // The window restarts at the full interval, so any time overshot past zero is dropped.
            _timeleft = updateInterval;
            _accum = 0.0F;
            _frames = 0;
        }
    }

    private void OnGUI()
    {
    }

    public void AddSampledFramerate()
    {
        SampledFrameRate.Add(currentFps);
    }

    public void SaveScoreToFile()
    {
        float averageFramerate = 0;

        for (var i = 0; i < SampledFrameRate.Count; i++)
        {
            averageFramerate += SampledFrameRate[i];
        }

        // With no samples this divides 0 by 0, and the float result NaN is what gets logged.
        averageFramerate /= SampledFrameRate.Count;

        var logMessage = DateTime.Now.ToString("hh:mm:ss") + "  :   " + "Average of " + averageFramerate.ToString() + " fps over " + SampledFrameRate.Count.ToString() + " frames " + Environment.NewLine;

        System.IO.File.AppendAllText("Assets/Resources/FramerateLog.txt", logMessage);
                
    }
}
