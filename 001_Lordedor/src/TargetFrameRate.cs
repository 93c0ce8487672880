/*
 * Sets Application.targetFrameRate from a per-platform table at Awake. Because the component also
 * runs in edit mode, it does so again whenever updateNow is ticked in the Inspector. The platform
 * is forced to Android each time, so only targetFrameRates[0] is applied.
 */
using UnityEngine;

// 타겟 프레임 레이트 결정
[ExecuteInEditMode]
public class TargetFrameRate : MonoBehaviour
{
    public enum Platform
    {
        Android,
        iOS,
        WebPlayer,
        Standalone,
        WebGL,
        Max
    };

    public bool updateNow;
    public Platform platform = Platform.Max;
    public int targetFrameRate = 60;
    /// <summary>
    /// One entry per Platform value before Max, indexed by the enum's integer value.
    /// </summary>
    public int[] targetFrameRates = { 60, 60, 60, 60, 60 };

    void Awake()
    {
        UpdateTargetFrameRate();
    }

    void Update()
    {
        if (updateNow)
        {
            UpdateTargetFrameRate();
            updateNow = false;
        }
    }

    // 타겟 프레임레이트 갱신
    void UpdateTargetFrameRate()
    {
        // android 설정을 적용한다.
        platform = Platform.Android;
        targetFrameRate = targetFrameRates[(int)platform];
        Application.targetFrameRate = targetFrameRates[(int)platform];
    }
}
