/*
 * Exit confirmation popup that also shows one recommended-game banner, picked at random from
 * ContentsInfo's epilogue banner list. If the list has not been loaded, it is requested from the
 * server, and the OnGetEpilogueBanner callback registered in Awake fills the banner when the reply
 * arrives. Clicking the banner logs a tracking event and then launches the installed Android
 * package or opens its market page with the referrer code. Initialize opens the tracking group
 * that the exit, cancel and banner-launch paths each end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using DrareVo.Common;

public class PopupExitGame : PopupBase<PopupExitGame>
{
    [SerializeField]
    NguiTextureUrlImageCache urlTexture;

    /// <summary>
    /// These three fields are set by LoadEpilogueBanner and stay null when the list is empty, so a
    /// banner click then does nothing.
    /// </summary>
    string urlLink;
    string referrerCode;
    string trackingCategory;

    protected override void Awake()
    {
        base.Awake();

        SequenceContents.Instance.Callback.AddCallback("OnGetEpilogueBanner", OnGetEpilogueBanner);
    }

    protected override void Start()
    {
        RequestRecommendedGames();
        SelleDor.Unity.PPPlugController.Instance.LogTrackingEvent("bc_650_g_e", "IMP");
    }

    void RequestRecommendedGames()
    {
        // Null means the list has not been fetched. An empty list counts as fetched and shows no
        // banner.
        if (NmSingleton<ContentsInfo>.Instance.epilogueBannerList == null)
        {
            SequenceContents.Instance.APICall("/epilogue_banner", SequenceContents.Instance.OnGetEpilogueBanner);
        }
        else
        {
            LoadEpilogueBanner();
        }
    }

    void LoadEpilogueBanner()
    {
        if(NmSingleton<ContentsInfo>.Instance.epilogueBannerList.Count == 0)
        {
            return;
        }
        // The int overload of Random.Range excludes the upper bound, so with 3 banners popNum is
        // 0, 1 or 2.
        int popNum = UnityEngine.Random.Range(0, NmSingleton<ContentsInfo>.Instance.epilogueBannerList.Count);
        EpilogueBannerItem popItem = NmSingleton<ContentsInfo>.Instance.epilogueBannerList[popNum];

        urlTexture.LoadUrlImage(popItem.mainImageLink, null);
        urlLink = popItem.urlLink;
        referrerCode = popItem.referrerCode;
        trackingCategory = popItem.trackingCategory;
    }

    void OnGetEpilogueBanner(object message)
    {
        LoadEpilogueBanner();
    }

    void OnClickLinkUrl()
    {
        if (!string.IsNullOrEmpty(urlLink))
        {
            SelleDor.Unity.PPPlugController.Instance.LogTrackingEvent(trackingCategory, "CLICK");
            LaunchWebLink(urlLink);
        }
    }

    /// <summary>
    /// Polls the ImageCache once per frame until it is done, logs the texture, and disposes of the
    /// cache when the using block ends.
    /// </summary>
    IEnumerator LoadUrlImage(string url)
    {
        string strUrl = url;

        ImageCache img;
        img = new ImageCache(strUrl, false);
        using (img)
        {
            if (!img.isDone)
            {
                while (!img.isDone)
                {
                    yield return null;
                }

                MessageBox.DEBUG(" img.getTexture().ToString() ::  " + img.texture.ToString());
            }
        }
        yield return null;
    }

    /// <summary>
    /// The banner's urlLink is used here as an Android package name.
    /// </summary>
    void LaunchWebLink(string packageName)
    {
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("게임 종료 팝업", "배너 영역");
        NmSingletonMono<UserTracking>.Instance.EndGroupEvent("게임 종료 팝업", false);
        string package = packageName;
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (var packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
                {
                    AndroidJavaObject intent = null;

                    // A thrown exception is swallowed and leaves intent null, so the code falls
                    // back to the market page.
                    try
                    {
                        intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", package);
                    }
                    catch (System.Exception)
                    {
                    }

                    // No launch intent means the package cannot be launched, so the store page
                    // opens with the referrer code appended.
                    if (intent == null)
                    {
                        Application.OpenURL("market://details?id=" + package + "&referrer=" + referrerCode);
                    }
                    else
                    {
                        // After the other app starts, the pass_IntroBI_and_WaitLogin flag is set
                        // and the session logs out.
                        currentActivity.Call("startActivity", intent);
                        NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true;
                        Sequence.Instance.Logout();
                    }
                }
            }
        }
    }

    public void Initialize()
    {
        NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("게임 종료 팝업");
    }

    void OnClickExit()
    {
        SelleDor.Unity.PPPlugController.Instance.LogTrackingEvent("bc_650_g_e_ok", "CLICK");
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("게임 종료 팝업", "메뉴 > 나가기 버튼");
        NmSingletonMono<UserTracking>.Instance.EndGroupEvent("게임 종료 팝업", false);

        CommonTools.ApplicationQuit();
    }

    public override void OnClose()
    {
        SelleDor.Unity.PPPlugController.Instance.LogTrackingEvent("bc_650_g_e_cancel", "CLICK");
        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("게임 종료 팝업", "취소 버튼");
        NmSingletonMono<UserTracking>.Instance.EndGroupEvent("게임 종료 팝업", false);
        base.OnClose();
    }
}
