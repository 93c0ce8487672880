using UnityEngine;
using System.Collections;
using System;

//
// 디테일 : 슬라이더 주기에 따라 타임아웃되는 타임슬라이더 클래스
// 일시 : 2017.06.20
//
public class UITimeSlider : MonoBehaviour
{
    /// <summary>
    /// UISlider is read and written every frame while the countdown runs, and ShowSlider does
    /// nothing if it is unassigned.
    /// </summary>
    [SerializeField]
    private UISlider slider;           // 조절할 슬라이더

    [SerializeField]
    private bool playAutomatically;    // 자동 재생 여부

    [SerializeField]
    private GameObject timeOutHandler; // 타임 아웃 처리할 핸들러
    
    [SerializeField]
    private float sliderTime = 10f;    // 초단위의 슬라이더 시간

    [SerializeField]
    private Direction direction = Direction.Backward; // 슬라이더 방향
    private enum Direction { Forward, Backward };

    [SerializeField]
    private string timeOutHandlerMethod = "OnTimeOut"; // timeOutHandler의 sendMessage 메서드 이름

    [SerializeField]
    private AudioClip timerSound;       // 타이머가 진행될 때 재생할 사운드

    [SerializeField]
    private bool useTimerSound;         // 타이머가 진행될 때 재생할 사운드 사용 여부

    [SerializeField]
    private bool restrictTimerSoundTotalTime; // 타이머 사운드 총 시간 제한 여부

    [SerializeField]
    private float timerSoundTotalTime = 10f; // 슬라이더 시간 중 타이머 사운드가 실행될 시간

    private AudioSource timerSoundPlayer;       // 타이머 사운드 플레이어
    public Action onTimeOut;        // 타임아웃에 호출될 델리게이트

    public delegate void OnValueChange(float val);
    public OnValueChange onValueChange;

    private float minSliderTime = 0.1f;

    private bool isCountingDown;    // 카운트다운 진행 여부

    /// <summary>
    /// Toggling only acts on a real change. Turning it on during a countdown starts the tick at
    /// once, and turning it off stops it.
    /// </summary>
    public bool UseTimerSound
    {
        get { return useTimerSound; }
        set
        {
            if (useTimerSound != value)
            {
                useTimerSound = value;
                if (useTimerSound && isCountingDown)
                    PlaySound();
                else
                    StopSound();
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after the first OnEnable, so an automatic start has already set one value by
        // now. The next coroutine step overwrites this reset.
        slider.sliderValue = 0f;
        slider.onValueChange += OnSliderValueChange;
    }

    void OnEnable()
    {
        if (playAutomatically)
        {
            ShowSlider(sliderTime);
        }
    }

    void OnDisable()
    {
        // Deactivating the GameObject also ends the countdown coroutine, so no timeout is reported
        // for that run.
        isCountingDown = false;
        StopSound();
    }

    void OnDestroy()
    {
        // 클립 해제
        StopSound();
        timerSound = null;
    }

    // 타이머 사운드를 설정한다
    public void SetAudioClip(AudioClip clip)
    {
        timerSound = clip;
    }

    // 사운드 재생
    private void PlaySound()
    {
        // 타이머 사운드를 재생하지 않도록 설정되어 있으면 리턴
        if (!useTimerSound) return;

        // 사운드 시작 시간
        float soundStartTime = 0f;

        // 경과한 시간이 타이머 설정 시간보다 작다면 타이머 사운드 시작 시간을 0으로 초기화
        // 타이머가 총 시간에 비해 적게 진행되었을 때 타이머 사운드가 뒤로 밀리는 현상을 막음
        if (restrictTimerSoundTotalTime)
        {
            // In restricted mode the clip skips ahead so only the last timerSoundTotalTime seconds
            // are heard. Example: sliderValue 1, sliderTime 20 and timerSoundTotalTime 10 start
            // the clip 10 s in.
            float playTime = slider.sliderValue * sliderTime;
            soundStartTime = playTime - timerSoundTotalTime;

            // A short countdown would give a negative offset, so the clip starts from its
            // beginning instead.
            if (soundStartTime < 0) soundStartTime = 0;
        }

        // 타이머 사운드 재생
        if (timerSoundPlayer == null)
        {
            // Only the first call passes the start offset. Later calls just resume the same
            // AudioSource.
            timerSoundPlayer = SoundSystem.Instance.PlaySound(timerSound, soundStartTime, true, false);
        }
        else
        {
            if (!timerSoundPlayer.isPlaying)
                timerSoundPlayer.Play();
        }
    }

    // 사운드 중지
    private void StopSound()
    {
        if (timerSoundPlayer != null)
        {
            timerSoundPlayer.Stop();
        }
    }
    
    // 슬라이더 보여주기
    public void ShowSlider(float time, float pastTime = 0f)
    {
        if (null == slider)
            return;

        SetSliderTime(time);
        ActiveSlider(true);

        // StopCoroutine by name only stops coroutines started by the same name, so the string form
        // is needed on both calls. Calling ShowSlider again replaces a running countdown instead
        // of adding a second one.
        StopCoroutine("StartSlider");
        StartCoroutine("StartSlider", pastTime);
    }

    // 슬라이더 활성화 여부
    public void ActiveSlider(bool value)
    {
        // 비활성화될 때 슬라이더 코루틴 중지
        if (!value)
        {
            StopCoroutine("StartSlider");
            isCountingDown = false;
        }

        CommonTools.SetActive(slider, value);

        if (!value)
            StopSound();
    }

    // 슬라이더 시간을 설정한다
    public void SetSliderTime(float value)
    {
        // The 0.1 s floor keeps the ratio in StartSlider from dividing by zero. Example: 0 becomes
        // 0.1.
        sliderTime = value;

        // 슬라이더 시간의 최소값을 설정
        sliderTime = Mathf.Max(minSliderTime, sliderTime);
    }

    // 슬라이더 동작
    IEnumerator StartSlider(float pastTime = 0f)
    {
        isCountingDown = true;

        // Wall-clock time is used, so progress ignores Time.timeScale and catches up after a
        // stall.
        DateTime oldtime = DateTime.Now;
        // Example: pastTime 2.5 gives 2500 ms, so with sliderTime 10 the first frame already shows
        // at least a quarter of the run.
        TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, (int)(pastTime * 1000f));

        bool isUpdate = true;
        bool isPlayTimerSound = true;

        // 슬라이더 진행 코루틴
        if (slider != null)
        {
            // 업데이트
            while (isUpdate)
            {
                TimeSpan diff = DateTime.Now - oldtime;
                double diffMillisec = diff.TotalMilliseconds + timeSpan.TotalMilliseconds;
                // Example: 3000 ms of elapsed time against a 10 s slider gives 0.3, which shows as
                // 0.7 when the direction is Backward.
                double ratio = diffMillisec / (sliderTime * 1000f);

                // 슬라이더 방향에 따라 슬라이더 진행
                if (direction == Direction.Forward)
                {
                    slider.sliderValue = (float)ratio;
                    if(slider.sliderValue >= 1f)
                    {
                        // 슬라이더 진행 끝 표시
                        isUpdate = false;
                    }
                }
                else if (direction == Direction.Backward)
                {
                    slider.sliderValue = 1f - (float)ratio;
                    if(slider.sliderValue <= 0f)
                    {
                        // 슬라이더 진행 끝 표시
                        isUpdate = false;
                    }
                }

                // 타이머 사운드 시작
                if (isPlayTimerSound)
                {
                    // The sound starts after the first value is written, so PlaySound reads the
                    // starting position, not the stale one.
                    PlaySound();
                    isPlayTimerSound = false;
                }

                yield return null;
            }
        }

        // Both the SendMessage handler and the onTimeOut delegate fire, in that order.
        isCountingDown = false;
        StopSound();

        // 타임아웃 핸들러 처리
        if (timeOutHandler != null)
            timeOutHandler.SendMessage(timeOutHandlerMethod);

        // 델리게이트 호출
        if (onTimeOut != null)
        {
            onTimeOut();
        }

        yield return null;
    }

    /// <summary>
    /// Forwards NGUI's value change, including the writes made by the countdown.
    /// </summary>
    void OnSliderValueChange(float stepValue)
    {
        if (onValueChange != null)
            onValueChange(stepValue);
    }
}
