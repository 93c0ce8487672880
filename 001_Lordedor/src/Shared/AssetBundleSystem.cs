using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DrareVo.Common;

/// <summary>
/// 씬 에셋번들의 다운로드, 로드, 취소, 캐시. 번들로 받는 씬은 GalvelioEnvironment.AssetBundles 에 있고
/// 이 플랫폼(Android) 표시가 켜진 씬이며, 그 버전은 config.json 의 "assetbundle.{씬 이름}.version" 이다
/// (없거나 0 이면 번들 없이 바로 읽는다).
///
/// 번들은 HTTP 로 받는다. 주소는 config.json 의 "url.assetbundle" 이 있으면 그것, 없으면 설정의 ConfigURL 과
/// 같은 호스트의 "/assetbundle" 아래 "{플랫폼}/{씬 이름}?v={버전}". 받은 바이트는 씬별로 한 버전만 메모리와
/// PlayerPrefs 에 보관하고, 같은 버전을 다시 찾으면 내려받지 않는다.
/// </summary>
public class AssetBundleSystem : NmSingletonMono<AssetBundleSystem>
{
	public enum State
	{
		Downloading,
		Succeeded,
		Failed,
		Canceled,
	}

	/// <summary>
	/// 진행 상황 알림. Downloading 은 진행률(0~1)과 함께 여러 번, 끝은 Succeeded(번들), Failed, Canceled 중
	/// 하나가 한 번 온다.
	/// </summary>
	public delegate void DownloadHandler(State state, float progress, AssetBundle bundle);

	const string platformName = "android";
	const EnvironmentAssetBundle.Platform platform = EnvironmentAssetBundle.Platform.Android;

	class LoadedBundle
	{
		public int version;
		public AssetBundle bundle;
	}

	class DownloadJob
	{
		public string sceneName;
		public int version;
		public float progress;
		public DownloadHandler handlers;
		public Coroutine coroutine;
	}

	private Dictionary<string, LoadedBundle> loaded = new Dictionary<string, LoadedBundle>();
	private Dictionary<string, DownloadJob> downloads = new Dictionary<string, DownloadJob>();

	#region Version
	/// <summary>
	/// 번들로 받는 씬의 버전. 번들 목록에 없거나, 이 플랫폼용이 아니거나, 설정에 버전이 없으면 0.
	/// </summary>
	public static int GetSceneVersion(string sceneName)
	{
		EnvironmentAssetBundle entry = FindEntry(sceneName);
		if (entry == null)
			return 0;

		if (entry.Platforms == null || entry.Platforms.Length <= (int)platform || !entry.Platforms[(int)platform])
			return 0;

		return NmSingleton<GalvelioConfig>.Instance.GetGameConfig("assetbundle." + entry.SceneName + ".version", 0);
	}

	static EnvironmentAssetBundle FindEntry(string sceneName)
	{
		if (string.IsNullOrEmpty(sceneName))
			return null;

		EnvironmentAssetBundle[] bundles = GalvelioEnvironment.Instance.AssetBundles;
		if (bundles == null)
			return null;

		for (int i = 0; i < bundles.Length; i++)
		{
			if (bundles[i] != null && string.Equals(bundles[i].SceneName, sceneName, StringComparison.OrdinalIgnoreCase))
				return bundles[i];
		}
		return null;
	}

	/// <summary>
	/// 그 버전이 메모리나 PlayerPrefs 에 이미 있는지.
	/// </summary>
	public bool IsVersionCached(string sceneName, int version)
	{
		LoadedBundle lb;
		if (loaded.TryGetValue(Key(sceneName), out lb) && lb.version == version)
			return true;

		return ReadCache(sceneName, version) != null;
	}
	#endregion

	#region Download / Load / Cancel
	/// <summary>
	/// 씬 번들을 준비한다. 다운로드 팝업이 진행률을 보여주고, 끝나면(번들이 없는 씬은 바로)
	/// onDownloadComplete(data) 를 부른다.
	/// </summary>
	public void Download(string sceneName, object data, Action<object> onDownloadComplete)
	{
		PopupTools.CreateAssetBundleDownloaderPopup(sceneName, GetSceneVersion(sceneName), data, onDownloadComplete);
	}

	/// <summary>
	/// 그 버전의 번들이 메모리나 캐시에 있으면 바로 돌려준다(handler 는 부르지 않는다). 없으면 내려받기를
	/// 시작하고(이미 받는 중이면 거기에 handler 만 더하고) null 을 돌려준다. 결과는 handler 로 온다.
	/// </summary>
	public AssetBundle Load(string sceneName, int version, DownloadHandler handler)
	{
		string key = Key(sceneName);

		LoadedBundle lb;
		if (loaded.TryGetValue(key, out lb) && lb.version == version && lb.bundle != null)
			return lb.bundle;

		byte[] cached = ReadCache(sceneName, version);
		if (cached != null)
		{
			AssetBundle bundle = AssetBundle.LoadFromMemory(cached);
			if (bundle != null)
			{
				SetLoaded(key, version, bundle);
				return bundle;
			}
		}

		DownloadJob job;
		if (downloads.TryGetValue(key, out job))
		{
			if (job.version == version)
			{
				job.handlers += handler;
				return null;
			}
			Cancel(sceneName);
		}

		job = new DownloadJob();
		job.sceneName = sceneName;
		job.version = version;
		job.handlers = handler;
		downloads[key] = job;
		job.coroutine = StartCoroutine(DownloadImpl(job));
		return null;
	}

	/// <summary>
	/// 받는 중인 번들이 있으면 멈추고 Canceled 를 알린다. 받는 중이 아니면 아무것도 하지 않는다.
	/// </summary>
	public void Cancel(string sceneName)
	{
		string key = Key(sceneName);
		DownloadJob job;
		if (!downloads.TryGetValue(key, out job))
			return;

		downloads.Remove(key);
		if (job.coroutine != null)
			StopCoroutine(job.coroutine);

		Raise(job, State.Canceled, job.progress, null);
	}

	IEnumerator DownloadImpl(DownloadJob job)
	{
		WWW www = new WWW(GetBundleURL(job.sceneName, job.version));
		while (!www.isDone)
		{
			job.progress = www.progress;
			Raise(job, State.Downloading, job.progress, null);
			yield return null;
		}

		string key = Key(job.sceneName);
		// 취소된 뒤 같은 씬을 다시 받기 시작했으면 이 결과는 버린다.
		DownloadJob current;
		if (!downloads.TryGetValue(key, out current) || current != job)
			yield break;
		downloads.Remove(key);

		byte[] bytes = string.IsNullOrEmpty(www.error) ? www.bytes : null;
		AssetBundle bundle = (bytes != null && bytes.Length > 0) ? AssetBundle.LoadFromMemory(bytes) : null;
		if (bundle == null)
		{
			Raise(job, State.Failed, job.progress, null);
			yield break;
		}

		WriteCache(job.sceneName, job.version, bytes);
		SetLoaded(key, job.version, bundle);
		Raise(job, State.Succeeded, 1f, bundle);
	}

	void Raise(DownloadJob job, State state, float progress, AssetBundle bundle)
	{
		if (job.handlers != null)
			job.handlers(state, progress, bundle);
	}

	/// <summary>
	/// 씬마다 한 버전만 메모리에 둔다. 다른 버전이 있었으면 내려놓는다.
	/// </summary>
	void SetLoaded(string key, int version, AssetBundle bundle)
	{
		LoadedBundle lb;
		if (loaded.TryGetValue(key, out lb) && lb.bundle != null && lb.bundle != bundle)
			lb.bundle.Unload(false);

		lb = new LoadedBundle();
		lb.version = version;
		lb.bundle = bundle;
		loaded[key] = lb;
	}
	#endregion

	#region URL / Cache
	static string Key(string sceneName)
	{
		return (sceneName ?? string.Empty).ToLowerInvariant();
	}

	/// <summary>
	/// 예: ConfigURL 이 "http://127.0.0.1:8080/config.json" 이면
	/// "http://127.0.0.1:8080/assetbundle/android/Baccarat?v=3".
	/// </summary>
	static string GetBundleURL(string sceneName, int version)
	{
		string baseUrl = NmSingleton<GalvelioConfig>.Instance.GetGameConfig("url.assetbundle");
		if (string.IsNullOrEmpty(baseUrl))
		{
			string configUrl = GalvelioEnvironment.Instance.Value.ConfigURL;
			Uri uri;
			if (Uri.TryCreate(configUrl, UriKind.Absolute, out uri))
				baseUrl = uri.GetLeftPart(UriPartial.Authority) + "/assetbundle";
			else
				baseUrl = "/assetbundle";
		}

		EnvironmentAssetBundle entry = FindEntry(sceneName);
		string name = (entry != null) ? entry.SceneName : sceneName;
		return string.Format("{0}/{1}/{2}?v={3}", baseUrl.TrimEnd('/'), platformName, WWW.EscapeURL(name), version);
	}

	static string VersionKey(string sceneName)
	{
		return "AssetBundleSystem." + Key(sceneName) + ".version";
	}

	static string DataKey(string sceneName)
	{
		return "AssetBundleSystem." + Key(sceneName) + ".data";
	}

	/// <summary>
	/// 그 버전으로 보관된 바이트. 다른 버전이거나 없으면 null.
	/// </summary>
	static byte[] ReadCache(string sceneName, int version)
	{
		if (PlayerPrefs.GetInt(VersionKey(sceneName), 0) != version)
			return null;

		string data = PlayerPrefs.GetString(DataKey(sceneName), string.Empty);
		if (string.IsNullOrEmpty(data))
			return null;

		try
		{
			return Convert.FromBase64String(data);
		}
		catch (FormatException)
		{
			return null;
		}
	}

	static void WriteCache(string sceneName, int version, byte[] bytes)
	{
		PlayerPrefs.SetString(DataKey(sceneName), Convert.ToBase64String(bytes));
		PlayerPrefs.SetInt(VersionKey(sceneName), version);
		PlayerPrefs.Save();
	}
	#endregion
}
