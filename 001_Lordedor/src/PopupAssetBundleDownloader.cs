using UnityEngine;
using System;

/// <summary>
/// Shows download progress for a scene bundle. It runs the caller's completion callback with the
/// stored data once the bundle is available.
/// </summary>
public class PopupAssetBundleDownloader : PopupBase<PopupAssetBundleDownloader>
{
	[SerializeField]
	UILabel loadingPercent;

	[SerializeField]
	UILabel loadingMessage;

	[SerializeField]
	GameObject exitButton;

	string sceneName = string.Empty;
	object data;
	Action<object> onDownloadComplete;

	protected override void Awake ()
	{
		base.Awake ();
		ShowDownloadMsg (false);
	}

	/// <summary>
	/// Moving to the background counts as a failure and closes the popup.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			OnError ("PopupAssetBundleDownloader.OnApplicationPause");
		}
	}

	void OnDisconnectedNetwork (System.Object param)
	{
		OnError ("PopupAssetBundleDownloader.OnDisconnectedNetwork");
	}

	/// <summary>
	/// 에셋번들을 다운로드한다.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="sceneVersion">Scene version.</param>
	/// <param name="data">Data - 다운로드 손 콜백에 사용할 데이타.</param>
	/// <param name="onDownloadComplete">On download complete.</param>
	public void Download (string sceneName, int sceneVersion, object data, Action<object> onDownloadComplete)
	{
		this.sceneName = sceneName;
		this.data = data;
		this.onDownloadComplete = onDownloadComplete;
		
		// A version of zero or less means there is nothing to load. The callback runs at once and
		// the download messages stay hidden.
		if (sceneVersion > 0) {
			// The progress texts and exit button appear only when that version is not already
			// cached.
			ShowDownloadMsg (!AssetBundleSystem.Instance.IsVersionCached (sceneName, sceneVersion));
			
			// 버전파일/캐시파일 체크후 있으면 성공 처리.
			if (AssetBundleSystem.Instance.Load (sceneName, sceneVersion, OnDownloading) != null) {
				if (onDownloadComplete != null) {
					onDownloadComplete (data);
				}
			}
		} else {
			ShowDownloadMsg (false);

			if (onDownloadComplete != null) {
				onDownloadComplete (data);
			}
		}
	}

	/// <summary>
	/// 다운 로딩 메시지를 표시한다.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	void ShowDownloadMsg (bool show)
	{
		CommonTools.SetActive (loadingPercent, show);
		CommonTools.SetActive (loadingMessage, show);
		CommonTools.SetActive (exitButton, show);
	}

	void OnDownloading (AssetBundleSystem.State state, float progress, AssetBundle bundle)
	{
		switch (state) {
		// 다운로드 성공.			
		case AssetBundleSystem.State.Succeeded:
			ShowDownloadMsg (false);
			if (this.onDownloadComplete != null) {
				onDownloadComplete (data);
			}
			// Cleared after the first success, so a repeated Succeeded state cannot run the
			// callback twice.
			this.onDownloadComplete = null;
			break;

		// 다운로드 취소.
		case AssetBundleSystem.State.Canceled:
			OnError ("Lobby.Download.Cancel");
			break;
			
		// 다운로드중 오류.
		case AssetBundleSystem.State.Failed:
			OnError ("Lobby.Download.Error");
			break;
			
		// 진행률.
		case AssetBundleSystem.State.Downloading:
			UpdateProgress (progress);
			break;
		}
	}

	/// <summary>
	/// 진행 상황을 갱신한다.
	/// </summary>
	/// <param name="progress">Progress.</param>
	void UpdateProgress (float progress)
	{
		// Zero progress leaves the label unchanged. With the P1 format, 0.4567 shows as 45.7
		// percent, with culture-dependent spacing.
		if (progress > 0) {
			if (loadingPercent != null) {
				loadingPercent.text = string.Format ("{0:P1}", progress);
			}
		}
	}

	// 닫기.
	public override void OnClose ()
	{
		// 닫을때 취소처리
		Cancel ();
	}

	// 다운로더 취소.
	public void Cancel ()
	{
		AssetBundleSystem.Instance.Cancel (sceneName);
	}

	/// <summary>
	/// Uses base.OnClose, so closing on error skips the Cancel call in the overridden OnClose.
	/// </summary>
	void OnError (string msg)
	{
		// 실패해도 닫아준다
		this.onDownloadComplete = null;
		base.OnClose ();
	}
}
