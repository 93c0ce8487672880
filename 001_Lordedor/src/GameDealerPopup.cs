/*
 * Dealer information window that shows the table's ante, minimum and maximum buy-in, and jackpot
 * count as localized labels. The money values are read from the GameDataMan singleton inside
 * OnUpdateUI, and JackpotCount is supplied from outside. Show and the JackpotCount setter call
 * Invalidate before the labels are needed. ShowOnRoomJoin shows the popup for showTimeOnJoin
 * seconds and then hides it.
 */
using DrareVo.Common;
using System.Collections;
using UnityEngine;

public class GameDealerPopup : GameWnd
{
    [SerializeField]
    private UILabel ante = null;

    [SerializeField]
    private UILabel buyInMin = null;

    [SerializeField]
    private UILabel buyInMax = null;

    [SerializeField]
    private UILabel jackpot = null;
    /// <summary>
    /// Unlike the other values, this is pushed in through JackpotCount rather than read from the
    /// game rules.
    /// </summary>
    private int jackpotCount = 0;

    [SerializeField]
    private float showTimeOnJoin = 3.0f;

    public int JackpotCount
    {
        get
        {
            return this.jackpotCount;
        }
        set
        {
            this.jackpotCount = value;
            Invalidate();

        }
    }

    public bool IsActive()
    {
        if( gameObject != null )
        {
            return gameObject.activeSelf;
        }

        return false;
    }

    public IEnumerator ShowOnRoomJoin()
    {
        Show();
        // Must be started as a coroutine. It hides the popup after the delay even if the popup was
        // closed and reopened in the meantime.
        yield return new WaitForSeconds(showTimeOnJoin);
        SetActive(false);
    }

    public void Show()
    {
        Invalidate();
        SetActive(true);
    }

    private void OnClickClose()
    {
        SetActive(false);
    }

    protected override void OnUpdateUI()
    {
        long itemAnte = NmSingleton<GameDataMan>.Instance.Rule_BETTING_Ante();
        if (ante != null)
        {
            // All three money labels use identical MoneyFormat options, so a change to the display
            // format has to be made in all three places.
            ante.text = string.Format(SettingSystem.Instance.Localize("Game.DealerPopup.Ante"), CommonTools.MoneyFormat(itemAnte, GameDefine.GameMoneyCurrency, MoneyType.OneUnit, true, false, true, true));
        }

        long itemBuyInMin = NmSingleton<GameDataMan>.Instance.Rule_TableMin();
        if (buyInMin != null)
        {
            buyInMin.text = string.Format(SettingSystem.Instance.Localize("Game.DealerPopup.BuyInMin"), CommonTools.MoneyFormat(itemBuyInMin, GameDefine.GameMoneyCurrency, MoneyType.OneUnit, true, false, true, true));
        }

        long itemBuyInMax = NmSingleton<GameDataMan>.Instance.Rule_TableMax();
        if (buyInMax != null)
        {
            buyInMax.text = string.Format(SettingSystem.Instance.Localize("Game.DealerPopup.BuyInMax"), CommonTools.MoneyFormat(itemBuyInMax, GameDefine.GameMoneyCurrency, MoneyType.OneUnit, true, false, true, true)); 
        }

        if (jackpot != null)
        {
            // The jackpot is a plain count rather than money, so it goes into the localized string
            // unformatted.
            jackpot.text = string.Format(SettingSystem.Instance.Localize("Game.DealerPopup.Jackpot"), jackpotCount);
        }
    }
}
