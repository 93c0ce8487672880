/*
 * Hides the betting slider when the attached UITimeSlider reports a timeout; the subscription is
 * made in Start, so nothing reacts before then.
 */
using UnityEngine;
using DrareVo.Common;

public class BaccaratBettingTimer : MonoBehaviour 
{
    public UITimeSlider timeSlider;

    public GameObject bettingSlider;

    void Start()
    {
        if (timeSlider != null)
        {
            timeSlider.onTimeOut += OnTimeOut;
        }
    }

    public void OnTimeOut()
    {
        if (bettingSlider != null)
        {
            CommonTools.SetActive(bettingSlider, false);
        }
    }
}
