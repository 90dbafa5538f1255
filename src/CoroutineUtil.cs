using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    // Waits that many real seconds, frame by frame, whatever the time scale.
    public static IEnumerator WaitForRealSeconds(float seconds)
    {
        var end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
            yield return null;
    }
}
