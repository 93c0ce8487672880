/*
 * An emoticon picker. A button opens a popup of six emoticons, and choosing one closes the popup.
 * While the local user is a player, the choice is also sent to the server and logged as a tracking
 * event. The show button's enabled state follows GameDefine.IsPlayerMe through the
 * onChangePlayerMe subscription, and losing player status also closes the popup.
 */
using Lordedor.Protocol;
using UnityEngine;
using DrareVo.Common;

public class GameEmoticon : MonoBehaviour
{
    [SerializeField]
    private UIButton showPopupBtn = null;

    [SerializeField]
    private GameObject popup = null;

	private void Awake()
	{
		CommonTools.SetActive(popup, false);
		CommonTools.SetButtonEnable(showPopupBtn, false);
        // Removed again in OnDestroy, because the static delegate would otherwise keep calling
        // into a destroyed object.
        GameDefine.onChangePlayerMe += OnChangePlayerMe;
	}

    private void OnDestroy()
    {
        GameDefine.onChangePlayerMe -= OnChangePlayerMe;
    }

	private void OnClickShowPopup()
	{
		CommonTools.SetActive(popup, true);
		CommonTools.SetActive(showPopupBtn, false);
	}

	private void OnClickHidePopup()
	{
		CommonTools.SetActive(popup, false);
		CommonTools.SetActive(showPopupBtn, true);
	}

	private void OnClickGreeting()
	{
		OnClickHidePopup();
		SendEmoticon(GameDefine.Emoticon.Greeting);
	}

	private void OnClickGood()
	{
		OnClickHidePopup();
		SendEmoticon(GameDefine.Emoticon.Good);
	}

	private void OnClickAngry()
	{
		OnClickHidePopup();
		SendEmoticon(GameDefine.Emoticon.Angry);
	}

	private void OnClickHappy()
	{
		OnClickHidePopup();
		SendEmoticon(GameDefine.Emoticon.Happy);
	}

	private void OnClickSad()
	{
		OnClickHidePopup();
		SendEmoticon(GameDefine.Emoticon.Sad);
	}

	private void OnClickBoast()
	{
		OnClickHidePopup();
		SendEmoticon(GameDefine.Emoticon.Boast);
	}

    private void SendEmoticon(GameDefine.Emoticon emoticon)
    {
        // Non-players send nothing and record no tracking event.
        if (GameDefine.isPlayerMe)
        {
		    // The emoticon is sent as its enum ordinal, so reordering Emoticon changes what is
		    // transmitted.
		    GameNetwork.Send(GameAdlGroupID.GAGID_Game, (uint)GALVELIOGameAdl.NGA_GameEmoticon, GameDefine.MyUSN, (int)emoticon);

		    // The category is UserTracking's game-type category plus the Korean word for emoticon.
		    // The begin, one and end calls then record a single grouped event named after the
		    // emoticon.
		    string eventCategory = UserTracking.SSNtoCategory() + "이모티콘";
		    NmSingletonMono<UserTracking>.Instance.BeginGroupEvent(eventCategory);
		    NmSingletonMono<UserTracking>.Instance.OneGroupEvent(eventCategory, emoticon.ToString());
		    NmSingletonMono<UserTracking>.Instance.EndGroupEvent(eventCategory, false);
        }
    }

    public void UpdateShowBtn()
    {
        CommonTools.SetButtonEnable(showPopupBtn, GameDefine.IsPlayerMe);
    }

    private void OnChangePlayerMe(bool isPlayerMe)
    {
        if (isPlayerMe == false)
        {
            OnClickHidePopup();
        }

        CommonTools.SetButtonEnable(showPopupBtn, GameDefine.IsPlayerMe);
    }
}
