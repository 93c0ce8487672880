using System;
using System.Collections.Generic;
using UnityEngine;
using DrareVo.Common;
using SelleDor.Unity;
using Zalnotro.Internal;
using Zalnotro.Internal.Interface;
using Zalnotro.Internal.Platform;
using Zalnotro.Model;

/// <summary>
/// Store purchases (through the sign-in SDK, PPPlugController) and the ad SDK's rewarded video and
/// offerwall. Purchase outcomes are raised on Callback as "OnPurchaseVerify" (the SDK paid and
/// verified the receipt), "OnPurchaseCancel" (the player cancelled) and "OnPurchaseFail".
/// </summary>
public class InAppBuy : NmSingletonMono<InAppBuy>, INmCallback
{
    /// <summary>
    /// The ad SDK's media credentials and ad units, as the scene sets them.
    /// </summary>
    [SerializeField] private string mediaId = string.Empty;
    [SerializeField] private string mediaSecret = string.Empty;
    [SerializeField] private string rewardedVideoUnitId = string.Empty;
    [SerializeField] private string offerwallUnitId = string.Empty;

    NmCallback callback = new NmCallback();
    public NmCallback Callback
    {
        get { return callback; }
    }

    private ICoreClient coreClient;
    private IRewardedVideoAdClient rewardedVideoAdClient;
    private IOfferwallAdClient offerwallAdClient;

    /// <summary>
    /// True from RewardedVideoAdLoad until the SDK answers loaded or failed, so a second load is
    /// not started meanwhile.
    /// </summary>
    private bool videoAdLoading;

    protected override void OnCreateInstance()
    {
        base.OnCreateInstance();

        coreClient = ClientBuilder.BuildCoreClient();
        rewardedVideoAdClient = ClientBuilder.BuildRewardedVideoAdClient();
        offerwallAdClient = ClientBuilder.BuildOfferwallAdClient();

        // The SDK addresses its messages to this object by name.
        if (coreClient != null)
            coreClient.Initialize(mediaId, mediaSecret, gameObject.name);

        if (rewardedVideoAdClient != null)
        {
            rewardedVideoAdClient.OnLoaded += OnVideoAdLoaded;
            rewardedVideoAdClient.OnFailedToLoad += OnVideoAdFailedToLoad;
            rewardedVideoAdClient.OnFailedToShow += OnVideoAdFailedToShow;
            rewardedVideoAdClient.OnClosed += OnVideoAdClosed;
            rewardedVideoAdClient.OnRewarded += OnVideoAdRewarded;
        }

        if (offerwallAdClient != null)
            offerwallAdClient.OnFailedToShow += OnOfferwallFailedToShow;
    }

    #region Purchase
    /// <summary>
    /// Buys a store item through the sign-in SDK. On success the receipt goes to the game server
    /// (SequenceContents.RequestItemEffect) and "OnPurchaseVerify" is raised with it.
    /// </summary>
    public void Purchase(string storeInAppId)
    {
        PPPlugController.Instance.Purchase(storeInAppId, new PPEventHandler(OnPurchaseSucceeded, OnPurchaseFailed));
    }

    void OnPurchaseSucceeded(string msg)
    {
        Callback.RaiseCallback("OnPurchaseVerify", msg);
        SequenceContents.Instance.RequestItemEffect(msg);
    }

    /// <summary>
    /// A cancel is the SDK's USER_CANCEL response code; every other failure, and a message that
    /// cannot be read, is "OnPurchaseFail".
    /// </summary>
    void OnPurchaseFailed(string msg)
    {
        Dictionary<string, object> json = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;
        object responseCode = null;
        if (json != null)
            json.TryGetValue("response_code", out responseCode);

        if (responseCode is long && (long)responseCode == (long)Constants.ResponseCode.USER_CANCEL)
            Callback.RaiseCallback("OnPurchaseCancel", msg);
        else
            Callback.RaiseCallback("OnPurchaseFail", msg);
    }
    #endregion

    #region Zalnotro
    /// <summary>
    /// Tells the ad SDK who watches, so rewards reach this member (the signed-in GSN).
    /// </summary>
    public void SetZalnotroUserId()
    {
        if (coreClient == null)
            return;

        try
        {
            coreClient.SetUserId(DataPool.MyInfo.Instance.GSN.ToString());
        }
        catch (ArgumentException)
        {
            Debug.LogWarning("InAppBuy: the ad SDK refused the user id " + DataPool.MyInfo.Instance.GSN);
        }
    }

    /// <summary>
    /// True when no video ad is loaded and none is being loaded.
    /// </summary>
    public bool IsPossibleLoadVideoAd()
    {
        if (rewardedVideoAdClient == null || videoAdLoading)
            return false;
        return !rewardedVideoAdClient.IsLoaded(rewardedVideoUnitId);
    }

    public void RewardedVideoAdLoad()
    {
        if (!IsPossibleLoadVideoAd())
            return;

        videoAdLoading = true;
        rewardedVideoAdClient.Load(rewardedVideoUnitId);
    }

    /// <summary>
    /// Asks the ad SDK whether the video unit may still be watched (live, and active until the
    /// member's views run out), then shows the loaded video. Each refusal opens a notice.
    /// </summary>
    public void CheckVideoViewCount()
    {
        if (coreClient == null || rewardedVideoAdClient == null)
        {
            ShowNotice("무료 충전소", "지금은 동영상 광고를 볼 수 없습니다.");
            return;
        }

        coreClient.GetUnitStatus(rewardedVideoUnitId, (error, status) =>
        {
            // The SDK answers on its own thread.
            MainThreadDispatcher.Post(() => OnVideoUnitStatus(error, status));
        });
    }

    void OnVideoUnitStatus(ZalnotroError error, UnitStatus status)
    {
        if (error != null || status == null)
        {
            Debug.LogWarning("InAppBuy: video unit status failed " + error);
            ShowNotice("무료 충전소", "지금은 동영상 광고를 볼 수 없습니다.");
            return;
        }

        // A unit that is not live serves no ads at all; one that is live but not active has no
        // views left for this member.
        if (!status.Live)
        {
            ShowNotice("무료 충전소", "지금은 동영상 광고를 볼 수 없습니다.");
            return;
        }

        if (!status.Active)
        {
            ShowNotice("무료 충전소", "오늘 볼 수 있는 동영상 광고를 모두 보셨습니다.");
            return;
        }

        if (!rewardedVideoAdClient.IsLoaded(rewardedVideoUnitId))
        {
            ShowNotice("무료 충전소", "준비된 동영상 광고가 없습니다.\n잠시 후 다시 시도해 주세요.");
            RewardedVideoAdLoad();
            return;
        }

        // The video takes the screen: the app pauses while it plays (see Sequence.Pause).
        Sequence.Instance.IsPlayVideoAds = true;
        if (!rewardedVideoAdClient.Show(rewardedVideoUnitId))
        {
            Sequence.Instance.IsPlayVideoAds = false;
            ShowNotice("무료 충전소", "지금은 동영상 광고를 볼 수 없습니다.");
        }
    }

    public void OfferwallAdShow()
    {
        if (offerwallAdClient == null || !offerwallAdClient.Show(offerwallUnitId))
        {
            ShowNotice("무료 충전소", "지금은 무료 충전소를 열 수 없습니다.");
        }
    }

    void OnVideoAdLoaded(object sender, EventArgs e)
    {
        videoAdLoading = false;
    }

    void OnVideoAdFailedToLoad(object sender, LoadFailure e)
    {
        videoAdLoading = false;
        Debug.LogWarning("InAppBuy: " + e);
    }

    void OnVideoAdFailedToShow(object sender, ShowFailure e)
    {
        Debug.LogWarning("InAppBuy: " + e);
    }

    /// <summary>
    /// The next video is loaded as soon as one closes.
    /// </summary>
    void OnVideoAdClosed(object sender, ShowResult e)
    {
        RewardedVideoAdLoad();
    }

    /// <summary>
    /// The ad SDK pays the reward to the member on the server side; here it is only logged.
    /// </summary>
    void OnVideoAdRewarded(object sender, RewardItem e)
    {
        Debug.Log("InAppBuy: " + e);
    }

    void OnOfferwallFailedToShow(object sender, ShowFailure e)
    {
        Debug.LogWarning("InAppBuy: " + e);
    }
    #endregion

    void ShowNotice(string title, string message)
    {
        PopupTools.CreateCommonConfirmPopup(title, message, null, "확인");
    }
}
