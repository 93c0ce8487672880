using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DrareVo.Common;

/// <summary>
/// 배경음(BGM)과 효과음을 AudioSource 로 재생한다. 소리마다 자식 오브젝트 하나에 AudioSource 를 달고, 한 번
/// 재생하는 효과음은 끝나면 지운다. 켜고 끄기는 SettingSystem 의 현재 단계(State) 설정을 따르며, 꺼진 소리도
/// 재생은 하되 음소거(mute)해 둔다. 그래서 부른 쪽이 받은 AudioSource 를 직접 다시 재생해도 설정이 지켜진다.
/// </summary>
public class SoundSystem : NmSingletonMono<SoundSystem>
{
	/// <summary>
	/// 어느 설정(로비/카지노)을 따를지. 이 앱의 로비와 테이블은 카지노 설정을 같이 쓴다.
	/// </summary>
	public enum StageState
	{
		Lobby,
		Casino,
	}

	// 페이드 인/아웃 시간(초).
	const float fadeTime = 0.5f;

	private StageState state = StageState.Casino;
	private List<AudioSource> bgmSources = new List<AudioSource>();
	private List<AudioSource> soundSources = new List<AudioSource>();
	// 재생할 볼륨. 페이드 인에 쓴다.
	private Dictionary<AudioSource, float> volumes = new Dictionary<AudioSource, float>();

	/// <summary>
	/// 단계를 바꾸면 그 단계의 설정을 바로 적용한다.
	/// </summary>
	public StageState State
	{
		get { return state; }
		set
		{
			state = value;
			UpdateBGM(GetBGMType(state));
			UpdateSound(GetSoundType(state));
		}
	}

	#region Setting
	static SettingSystem.SettingTypes GetBGMType(StageState stage)
	{
		return (stage == StageState.Lobby) ? SettingSystem.SettingTypes.LobbyBGM : SettingSystem.SettingTypes.CasinoBGM;
	}

	static SettingSystem.SettingTypes GetSoundType(StageState stage)
	{
		return (stage == StageState.Lobby) ? SettingSystem.SettingTypes.LobbySound : SettingSystem.SettingTypes.CasinoSound;
	}

	/// <summary>
	/// 설정 값은 bool.ToString 으로 저장된 "True"/"False".
	/// </summary>
	static bool IsOn(SettingSystem.SettingTypes type)
	{
		string value;
		SettingSystem.Instance.GetProfile(type, out value);
		bool on;
		return bool.TryParse(value, out on) && on;
	}

	bool IsBGMOn { get { return IsOn(GetBGMType(state)); } }
	bool IsSoundOn { get { return IsOn(GetSoundType(state)); } }
	#endregion

	#region BGM
	/// <summary>
	/// 배경음을 재생하고 그 AudioSource 를 돌려준다. BGM 설정이 꺼져 있으면 음소거로 재생한다.
	/// </summary>
	public AudioSource PlayBGM(AudioClip clip, float delay = 0f, bool loop = true, bool fadeIn = false, float volume = 1f)
	{
		if (clip == null)
			return null;

		AudioSource source = CreateSource("BGM." + clip.name, clip, loop, volume);
		source.mute = !IsBGMOn;
		bgmSources.Add(source);
		StartCoroutine(StartSource(source, delay, fadeIn));
		return source;
	}

	public void StopBGM(AudioSource source, bool fadeOut = false)
	{
		if (source == null)
			return;

		bgmSources.Remove(source);
		StopSource(source, fadeOut);
	}

	/// <summary>
	/// 그 설정이 지금 단계의 BGM 설정이면 그 값대로 켜고 끈다. 다른 단계 설정은 그 단계가 되었을 때 적용된다.
	/// </summary>
	public void UpdateBGM(SettingSystem.SettingTypes type)
	{
		if (type != GetBGMType(state))
			return;

		UpdateBGM(IsOn(type));
	}

	/// <summary>
	/// 지금 있는 배경음을 모두 켜거나 끈다(음소거). 설정 값은 바꾸지 않는다.
	/// </summary>
	public void UpdateBGM(bool on)
	{
		SetMute(bgmSources, !on);
	}
	#endregion

	#region Sound
	/// <summary>
	/// 효과음을 재생하고 그 AudioSource 를 돌려준다(clip 이 없으면 null). 효과음 설정이 꺼져 있으면 음소거로
	/// 재생한다. delay 초 뒤에 시작하고, loop 가 아니면 끝난 뒤 지운다. _BetPercent 는 볼륨(0~1).
	/// </summary>
	public AudioSource PlaySound(AudioClip clip, float delay = 0f, bool loop = false, bool fadeIn = false, float _BetPercent = 1f)
	{
		if (clip == null)
			return null;

		AudioSource source = CreateSource("Sound." + clip.name, clip, loop, _BetPercent);
		source.mute = !IsSoundOn;
		soundSources.Add(source);
		StartCoroutine(StartSource(source, delay, fadeIn));
		return source;
	}

	public void StopSound(AudioSource source, bool fadeOut = false)
	{
		if (source == null)
			return;

		soundSources.Remove(source);
		StopSource(source, fadeOut);
	}

	/// <summary>
	/// 그 설정이 지금 단계의 효과음 설정이면 지금 있는 효과음을 그 값대로 켜고 끈다(음소거).
	/// </summary>
	public void UpdateSound(SettingSystem.SettingTypes type)
	{
		if (type != GetSoundType(state))
			return;

		SetMute(soundSources, !IsOn(type));
	}
	#endregion

	#region Source
	AudioSource CreateSource(string name, AudioClip clip, bool loop, float volume)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;

		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.volume = Mathf.Clamp01(volume);
		volumes[source] = source.volume;
		return source;
	}

	void SetMute(List<AudioSource> sources, bool mute)
	{
		sources.RemoveAll(s => s == null);
		for (int i = 0; i < sources.Count; i++)
			sources[i].mute = mute;
	}

	float GetVolume(AudioSource source)
	{
		float volume;
		return volumes.TryGetValue(source, out volume) ? volume : 1f;
	}

	IEnumerator StartSource(AudioSource source, float delay, bool fadeIn)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);

		if (source == null)
			yield break;

		float volume = GetVolume(source);
		source.volume = fadeIn ? 0f : volume;
		source.Play();

		if (fadeIn)
		{
			float time = 0f;
			while (source != null && time < fadeTime)
			{
				time += Time.deltaTime;
				source.volume = volume * Mathf.Clamp01(time / fadeTime);
				yield return null;
			}
		}

		// 한 번 재생하는 효과음은 끝나면 지운다. 배경음과 반복음은 부른 쪽이 멈춘다.
		if (source == null || source.loop || bgmSources.Contains(source))
			yield break;

		while (source != null && source.isPlaying)
			yield return null;

		if (source != null)
		{
			soundSources.Remove(source);
			volumes.Remove(source);
			Destroy(source.gameObject);
		}
	}

	void StopSource(AudioSource source, bool fadeOut)
	{
		if (fadeOut && source.isPlaying)
		{
			StartCoroutine(FadeOutAndDestroy(source));
			return;
		}

		source.Stop();
		volumes.Remove(source);
		Destroy(source.gameObject);
	}

	IEnumerator FadeOutAndDestroy(AudioSource source)
	{
		float start = source.volume;
		float time = 0f;
		while (source != null && time < fadeTime)
		{
			time += Time.deltaTime;
			source.volume = start * (1f - Mathf.Clamp01(time / fadeTime));
			yield return null;
		}

		if (source != null)
		{
			source.Stop();
			volumes.Remove(source);
			Destroy(source.gameObject);
		}
	}
	#endregion
}
