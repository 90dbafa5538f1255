using UnityEngine;

// The time of day; the object is the sun.
public class DayNightSurvival : MonoBehaviour
{
    // The part of the day gone, from 0 at midnight to 1.
    public float dayTime = 0.25f;
    public int day = 1;

    public void AddTime(float fractionOfDay)
    {
        dayTime += fractionOfDay;
        while (dayTime >= 1)
        {
            dayTime--;
            day++;
        }
    }

    // The sun rises at 0.25 and stands highest at noon.
    public void UpdateTime()
    {
        transform.rotation = Quaternion.Euler(dayTime * 360 - 90, 0, 0);
    }
}
