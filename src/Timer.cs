/*
 * Counts frame time from StartTimer while not paused. Toggle reports when the set duration has run
 * out, and Stop freezes the count by clearing started.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    private float duration;
    private float elapsed;
    private bool started;
    private bool paused;

    public void SetTimeDuration(float seconds) { duration = seconds; }
    public void StartTimer() { elapsed = 0; started = true; paused = false; }
    public void Stop() { started = false; }
    public void pause() { paused = true; }
    public void resume() { paused = false; }
    public void reset() { elapsed = 0; }
    /// <summary>
    /// Truncates, so 2.9 seconds reads as 2.
    /// </summary>
    public int GetElapsedTime() { return (int)elapsed; }

    // True once the duration has passed since the start.
    public bool Toggle() { return started && elapsed >= duration; }

    void Update()
    {
        if (started && !paused) elapsed += Time.deltaTime;
    }
}
