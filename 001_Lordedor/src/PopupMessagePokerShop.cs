/*
 * Shows one popup in one of two modes picked by SetType: a class-end notice or a poker chip vault
 * guide, each with its own title, label object and tracking group name. SetType has to run before
 * the buttons or close are used, because the isClassEnd flag it sets decides which group event is
 * begun, which one clicks record and which one close ends. The shop button tries to launch another
 * Android app by the package name held in ContentsInfo. If it gets no launch intent it opens the
 * store page; otherwise it starts the app with a parsed data URI, sets a client flag and logs out.
 * Both buttons finish by closing the popup.
 */
using UnityEngine;
using KLP;

public class PopupMessagePokerShop : PopupBase<PopupMessagePokerShop>
{
    public UILabel titleText;
    public GameObject classEndLabelObj;
    public GameObject pokerChipGuideLabelObj;

    /// <summary>
    /// Starts in guide mode until SetType changes it, and every tracking call reads it, so the
    /// begin, click and end events all share one group name.
    /// </summary>
    bool isClassEnd = false;

    public override void OnClose()
    {
        // Both button handlers also end through this method, so the group end event is always sent
        // after their click event.
        if (isClassEnd)
        {
            // 클래스 종료 팝업(확인 버튼 누르지 않고 닫기)
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.EndGroupEvent("클래스 종료 팝업", false);
        }
        else
        {
            // 포커칩 금고 이용 안내 팝업(확인 버튼 누르지 않고 닫기)
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.EndGroupEvent("포커칩 금고 이용 안내팝업", false);
        }

        base.OnClose();
    }

    public void SetType(bool isClassEndParam)
    {
        isClassEnd = isClassEndParam;

        if (isClassEnd)
        {
            titleText.text = "클래스 종료";
            // Passing the flag and its negation keeps exactly one of the two label objects active.
            classEndLabelObj.SetActive(isClassEnd);
            pokerChipGuideLabelObj.SetActive(!isClassEnd);

            // 클래스 종료 팝업
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("클래스 종료 팝업");
        }
        else
        {
            titleText.text = "알림";
            classEndLabelObj.SetActive(isClassEnd);
            pokerChipGuideLabelObj.SetActive(!isClassEnd);

            // 포커칩 금고 이용 안내 팝업
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("포커칩 금고 이용 안내팝업");
        }
    }

    void OnClickPokerChipShop()
    {
        // 클래스 종료 팝업(클래스 상품 보기 버튼 클릭)
        if (isClassEnd)
        {
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEvent("클래스 종료 팝업", "클래스 상품 보기 버튼");
        }
        else // 포커칩 금고 이용 안내 팝업(클래스 상품 보기 버튼 클릭)
        {
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEvent("포커칩 금고 이용 안내팝업", "클래스 상품 보기 버튼");
        }

        // 클래스 상품 보기 버튼 클릭
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject playerActivility = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject pmManager = playerActivility.Call<AndroidJavaObject>("getPackageManager"))
                {
					AndroidJavaObject intent = null;
                    // A failing Java call is swallowed, and intent stays null, so the code drops
                    // through to the store fallback.
                    try
                    {
                        intent = pmManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", DrareVo.Common.NmSingleton<ContentsInfo>.Instance.pokerChipShopByPass.packageName);
                    }
                    catch (System.Exception ) { }

                    if (null == intent)
                    {
						Application.OpenURL("market://details?id=" + DrareVo.Common.NmSingleton<ContentsInfo>.Instance.pokerChipShopByPass.packageName);
                    }
                    else
                    {
                        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                        AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", DrareVo.Common.NmSingleton<ContentsInfo>.Instance.pokerChipShopByPass.intentClassParam);
                        // setData changes the intent object itself, which is the object
                        // startActivity then receives.
                        AndroidJavaObject intentWithData = intent.Call<AndroidJavaObject>("setData", uri);
                        playerActivility.Call("startActivity", intent);

                        // The flag is raised before Logout is called, so it is already set while
                        // the logout sequence runs.
                        DrareVo.Common.NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true;

                        KLPMessageMonoSingleton<Sequence>.Instance.Logout();
                    }
                }
            }
        }
        this.OnClose();
    }

    /// <summary>
    /// Only class-end mode requests new lobby and channel info and redraws the channel UI before
    /// tracking; guide mode only tracks. Both then close, which ends the tracking group.
    /// </summary>
    void OnClickConfirm()
    {
        // 클래스 종료 팝업(확인 버튼 클릭)
        if (isClassEnd)
        {
            // 채널 입장 정보 업데이트 후
            KLPMessageMonoSingleton<SequenceContents>.Instance.GetLobbyAndChannelInfo();
            // 바뀐 정보로 UI 갱신
            LobbyUI.Instance.ChannelUI.UpdateChannelInfo();
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEvent("클래스 종료 팝업", "확인 버튼");
        }
        else // 포커칩 금고 이용 안내 팝업(확인 버튼 클릭)
        {
            DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEvent("포커칩 금고 이용 안내팝업", "확인 버튼");
        }

        this.OnClose();
    }
}
