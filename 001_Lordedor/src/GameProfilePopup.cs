/*
 * Shows a short-lived profile popup for one player, with the result in this room, the number of
 * games played and a win-rate percentage. Show stores the PlayerInfo, restarts the child tweens
 * and schedules Close after three seconds. OnUpdateUI formats the stored data into the labels. The
 * stored pi is shared state: it is cleared on disable, and the emoticon and stand-up handlers do
 * nothing without it.
 */
using DrareVo.Common;
using UnityEngine;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;

public class GameProfilePopup : GameWnd
{
    [SerializeField]
    GameObject containerObj;

    [SerializeField]
    UILabel recordInRoom;

    [SerializeField]
    UILabel totalRecord;

    [SerializeField]
    UILabel totalWinRate;

    [SerializeField]
    float popupWidth;

    [SerializeField]
    float yOffset;

    protected PlayerInfo pi;

    void OnDisable()
    {
        // Drops the player reference when hidden, so later stand-up or emoticon events do nothing
        // until Show runs again.
        pi = null;
    }

    /// <summary>
    /// Clamps the popup horizontally to the visible NGUI width, which is the root's manual height
    /// times the camera aspect. Example: height 720, aspect 16:9 gives width 1280. With popupWidth
    /// 400 and x 500, 500+200 exceeds 640, so x becomes (1280-400)/2 = 440. An x of -500 becomes
    /// -440.
    /// </summary>
    public void SetPosition(Vector3 position)
    {
        position.y += yOffset;

        UIRoot parent = GetComponentInParent<UIRoot>();
        float height = parent.ManualHeight;
        float width = height * UICamera.currentCamera.aspect;

        if (Mathf.Abs(position.x) + popupWidth * 0.5f > width * 0.5f)
        {
            float x = (width - popupWidth) * 0.5f;
            float dir = position.x > 0 ? 1 : -1;
            position.x = x * dir;
        }

        containerObj.transform.localPosition = position;
    }

    public virtual void Show(PlayerInfo pi)
    {
        this.pi = pi;
        if (pi == null)
        {
            Close();
            return;
        }

        // Cancelling the pending Close first means that a repeated Show restarts the full
        // three-second window instead of closing early.
        CancelInvoke("Close");
        Invalidate();

        CommonTools.SetActive(recordInRoom, true);
        CommonTools.SetActive(totalRecord, true);

        SetActive(true);

        // Every child tween is reset and replayed forward, so the popup animates again even if it
        // was already open.
        UITweener[] tweeners = GetComponentsInChildren<UITweener>();
        for (int i = 0; i < tweeners.Length; ++i)
        {
            tweeners[i].Reset();
            tweeners[i].Play(true);
        }

        Invoke("Close", 3f);
    }

    public virtual void Close()
    {
        SetActive(false);
    }

    public void OnPlayerStandUp(int USN)
    {
        if (pi == null)
            return;

        if (USN == pi.GameUserInfo.USN)
            SetActive(false);
    }

    protected override void OnUpdateUI()
    {
        if (pi == null)
            return;

        if (recordInRoom != null)
        {
            string recordText = CommonTools.MoneyFormatKorean(pi.GameUserInfo.ChangeGamePlayMoney, 2, true);
            recordInRoom.text = recordText;
        }

        if (totalRecord != null)
        {
            // Subtracts the F-prefixed counter from the total. A value of 0 shows zero games, and
            // the win-rate branch below then treats it as no games played.
            int count = pi.GameUserInfo.PlayTotalCnt - pi.GameUserInfo.FPlayTotalCnt;
            totalRecord.text = string.Format(
                SettingSystem.Instance.Localize("Game.Profile.PlayCountInRoom"), count);
        }

        if (totalWinRate != null)
        {
            float winRate = 0;
            // For baccarat the rate is taken over zone bets, with LuckySix and Tie left out.
            // Example: 8 counted bets with 3 wins gives 37.5, which is shown as 37.
            if (GameDataMan.Instance.GetGSSN() == (uint)eGAME.BACCARAT)
            {
                int totalBetCount = 0;
                int totalWinCount = 0;
                for (int i = 0; i < (int)eZoneIndex.NumOfZone; ++i)
                {
                    if ((eZoneIndex)i == eZoneIndex.LuckySix || (eZoneIndex)i == eZoneIndex.Tie)
                        continue;

                    totalBetCount += pi.GameUserInfo.ZoneBettingCount[i];
                    totalWinCount += pi.GameUserInfo.ZoneWinCount[i];
                }

                if (totalBetCount > 0)
                    winRate = ((float)totalWinCount / totalBetCount) * 100;
            }
            else
            {
                // In other games the difference in wins is divided by the difference in games
                // played. For example, 4 wins in 10 games gives 40. If the difference in games is
                // zero or negative, the rate stays 0.
                if (pi.GameUserInfo.PlayTotalCnt - pi.GameUserInfo.FPlayTotalCnt > 0)
                    winRate = ((float)(pi.GameUserInfo.WinCnt - pi.GameUserInfo.FWinCnt) /
                               (pi.GameUserInfo.PlayTotalCnt - pi.GameUserInfo.FPlayTotalCnt)) * 100;
            }

            totalWinRate.text = string.Format(
                SettingSystem.Instance.Localize("Game.Profile.TotalWinRate"),
                Mathf.FloorToInt(winRate));
        }
    }

    /// <summary>
    /// Reports the popup's own active flag, not whether its parents are active.
    /// </summary>
    public bool IsVisible()
    {
        return gameObject.activeSelf;
    }

    #region UI Event callback
    public void OnClickClose()
    {
        SetActive(false);
    }

    public void OnClickMoreInfo()
    {
        SetActive(false);
    }

    public void OnClickEmoticon(GameDefine.Emoticon emoticon)
    {
        // Sends only when the popup is showing the local player's own profile, then hides the
        // popup.
        if (pi == null || GameDefine.MyUSN != pi.GameUserInfo.USN)
            return;

        GameNetwork.Send(GameAdlGroupID.GAGID_Game, (uint)GameProtocol_Game.PKHS_UP_Emoticon,
            GameDefine.MyUSN, (int)emoticon);

        SetActive(false);
    }
    #endregion
}
