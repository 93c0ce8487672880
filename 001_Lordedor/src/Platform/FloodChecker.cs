using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rate limit over a sliding window: new FloodChecker(3, 30) lets three calls of IsFlood through
/// in any 30 seconds and reports the fourth as a flood. Every call counts, the refused ones too,
/// so a caller that keeps trying stays refused until it waits a whole window. Time is real time,
/// so a paused game (timeScale 0) does not stop the window.
/// </summary>
public class FloodChecker
{
    private readonly int maxCount;
    private readonly float windowSeconds;
    private readonly Queue<float> callTimes = new Queue<float>();

    public FloodChecker(int maxCount, float windowSeconds)
    {
        this.maxCount = maxCount;
        this.windowSeconds = windowSeconds;
    }

    public bool IsFlood()
    {
        float now = Time.realtimeSinceStartup;

        while (callTimes.Count > 0 && now - callTimes.Peek() >= windowSeconds)
        {
            callTimes.Dequeue();
        }

        callTimes.Enqueue(now);
        return callTimes.Count > maxCount;
    }
}
