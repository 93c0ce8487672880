using UnityEngine;

// 타이머 게이지
[AddComponentMenu("GALVELIO/NGUI Extension/Timer Gauge")]
[ExecuteInEditMode]
public partial class UITimerGauge : MonoBehaviour
{
    [SerializeField]
    private GameObject timeOutHandler; // 타임 아웃 처리할 핸들러

    /// <summary>
    /// This value is reapplied in Start, so it is the time used when the scene loads.
    /// </summary>
    [SerializeField]
    private float totalTime = 10f; // 총 시간(초)

    [SerializeField]
    private string timeOutHandlerMethod = "OnTimeOut"; // timeOutHandler의 sendMessage 메서드 이름

    public float TotalTime { get { return totalTime; } }

    void Start()
    {
        SetTotalTime(totalTime);
    }

    // 타이머 시작
    public void StartTimer(float totalTime)
    {
        SetTotalTime(totalTime);        
        gameObject.SetActive(true);
    }

    // 현재 설정 시간으로 타이머 시작
    public void StartTimer()
    {
        // Restarts with whatever total was last set.
        StartTimer(totalTime);
    }

    // 타이머 중지
    public void StopTimer()
    {
        // Stopping the gauge means deactivating its whole GameObject.
        gameObject.SetActive(false);
    }

    // 타이머 타임아웃 처리
    void OnFinished()
    {
        // The gauge stops before the handler runs, so a handler that calls StartTimer is not
        // switched off afterwards.
        StopTimer();

        // 타임아웃 핸들러 처리
        if (timeOutHandler != null)
            timeOutHandler.SendMessage(timeOutHandlerMethod);
    }
}
