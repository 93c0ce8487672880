/*
 * Loads a target scene by first switching to a loading scene, passing the target through static
 * fields. LoadScene records name, asset bundle version and callback, then loads the loading scene.
 * There, Start reads those fields, shows the page or game loading panel, and marks IsLoading until
 * the component is destroyed. With a positive version it asks AssetBundleSystem for the bundle and
 * continues in OnDownloading; otherwise it loads the target at once, and LoadLevel then invokes
 * the stored callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Lordedor.Protocol;

using NGUI = UnityEngine.UI;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Networking;

public class LoadingStage : MonoBehaviour
{
	/// <summary>
	/// Not reset by Initialize, so a loading scene passed once stays in use for later calls that
	/// pass none.
	/// </summary>
	private static string loadingScene = "Loading";
	private static void Initialize()
	{
		// Clears the previous request first, so a call with an empty scene loads nothing and
		// leaves no stale target.
		sceneName = string.Empty;
		sceneVersion = 0;

		onLoadScene = null;
	}

	public static bool IsLoading
	{
		get { return isLoading; }
		set { isLoading = value; }
	}
	private static bool isLoading;

	private static string sceneName;
	private static int sceneVersion;

	public delegate void OnLoadScene();

	private static OnLoadScene onLoadScene;

	public static void LoadScene(string scene, int version, string loading = null, OnLoadScene onLoadSceneCallback = null)
	{
		LoadingStage.Initialize();

		if (!string.IsNullOrEmpty(loading))
			loadingScene = loading;
		
		if (!string.IsNullOrEmpty(scene))
		{
			sceneName = scene;
			sceneVersion = version;
			onLoadScene = onLoadSceneCallback;
            // The target itself loads later, from the loading scene's Start.
            UnityEngine.SceneManagement.SceneManager.LoadScene(loadingScene);
		}
	}

    [SerializeField]
    private GameObject pageLoading;

	[SerializeField]
    private GameLoadingStage gameLoading;

    private void Start()
	{
		// intro and lobby use the plain page loader; every other target shows the game loader with
		// per-game art.
		if (sceneName == "intro" || sceneName == "lobby")
		{
			CommonTools.SetActive(this.pageLoading, true);
			CommonTools.SetActive(this.gameLoading, false);
        }
		else
		{
			CommonTools.SetActive(this.pageLoading, false);
			CommonTools.SetActive(this.gameLoading, true);
			this.gameLoading.setGame(sceneName);
		}

		LoadingStage.IsLoading = true;

		if (string.IsNullOrEmpty(sceneName))
			{/* Error */ }

		if (sceneVersion > 0)
		{
			// A non-null result starts loading now; a null one waits for OnDownloading to report
			// success.
			if (AssetBundleSystem.Instance.Load(
                sceneName, sceneVersion, this.OnDownloading) != null)
				StartCoroutine(LoadLevel());
		}
		else
			StartCoroutine(LoadLevel());
	}

    private void OnDestroy()
    {
        // Cleared when the loading scene is unloaded as the target scene replaces it.
        LoadingStage.IsLoading = false;

	}

    void OnDownloading(AssetBundleSystem.State state, float progress, AssetBundle bundle)
    {
        switch (state)
        {
            case AssetBundleSystem.State.Succeeded:
                StartCoroutine(LoadLevel());
                break;

            case AssetBundleSystem.State.Canceled:
                OnError("Lobby.Download.Cancel");
                break;

            case AssetBundleSystem.State.Failed:
                OnError("Lobby.Download.Error");
                break;
        }
    }

    void OnClickCancel()
    {
        // Cancels the download keyed by the target scene name.
        AssetBundleSystem.Instance.Cancel(sceneName);
    }

    void OnError(string msg)
    {
		// During a game, control returns through SequenceGame; otherwise the intro scene loads.
		if (KLP.KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.GameIn)
		{
			KLP.KLPMessageMonoSingleton<SequenceGame>.Instance.ReturnTo();
		}
		else
		{
            UnityEngine.SceneManagement.SceneManager.LoadScene("intro");
        }
    }


    public IEnumerator LoadLevel()
    {
		bool isAsync = false;
		if (isAsync)
		{
			AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
			if (operation != null)
			{
				while (!operation.isDone)
				{
					yield return null;
				}
			}
			else
				OnError("LoadLevelAsync Failed");
		}
		else
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);


		// SceneManager.LoadScene completes on the next frame, so this callback runs before the
		// target scene's objects exist.
		if (onLoadScene != null)
			onLoadScene();
    }
}
