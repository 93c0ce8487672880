using UnityEngine;

/// <summary>
/// UITimerGauge 의 시간 설정.
/// </summary>
public partial class UITimerGauge
{
	/// <summary>
	/// 총 시간을 정하고 게이지를 처음부터 다시 시작한다. 자식의 트윈(게이지 연출)은 같은 시간으로 다시 재생하고,
	/// 총 시간이 지나면 OnFinished 로 타임아웃을 처리한다. 0 이하면 바로 타임아웃이다.
	/// </summary>
	public void SetTotalTime(float time)
	{
		totalTime = time;

		UITweener[] tweeners = GetComponentsInChildren<UITweener>(true);
		for (int i = 0; i < tweeners.Length; i++)
		{
			tweeners[i].duration = Mathf.Max(time, 0f);
			tweeners[i].Reset();
			tweeners[i].Play(true);
		}

		CancelInvoke("OnFinished");
		Invoke("OnFinished", Mathf.Max(time, 0f));
	}

	/// <summary>
	/// 멈춘(꺼진) 게이지는 타임아웃을 보내지 않는다.
	/// </summary>
	void OnDisable()
	{
		CancelInvoke("OnFinished");
	}
}
