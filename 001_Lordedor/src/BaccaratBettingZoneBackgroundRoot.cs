/*
 * Switches the table background between round-one and round-two multiplier art and shows the
 * per-zone rebet icons. Handlers are registered on the shared BaccaratCallback hub. A game start
 * always restores round-one art. A bet-round message picks the art from its round number and
 * lights the icon for each zone where the local player's rebet amount is positive. Outside double
 * mode round-one art is forced, and icons change only when the icon array length equals
 * BCR_ZONE.MAX_COUNT.
 */
using UnityEngine;
using System.Collections.Generic;
using DrareVo.Common;
using Lordedor.Protocol.Baccarat;
public class BaccaratBettingZoneBackgroundRoot : MonoBehaviour
{
    [SerializeField]
    List<GameObject> listMultiplyRound1;
    [SerializeField]
    List<GameObject> listMultiplyRound2;

    [SerializeField]
    GameObject[] rebetIcon;

    /// <summary>
    /// List sizes cached in Start; ChangeRound loops up to these counts, so entries added to the
    /// lists later are not visited.
    /// </summary>
    int countRound1;
    int countRound2;

    void Start()
    {
        // init
        countRound1 = listMultiplyRound1.Count;
        countRound2 = listMultiplyRound2.Count;

        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetRound", OnRcvBetRound);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterStart", OnEnterStart);

        // Rebet Icon
        if (rebetIcon.Length == (int)BCR_ZONE.MAX_COUNT)
        {
            ShowRebetIcon((int)BCR_ZONE.PLAYER_PAIR, false);
            ShowRebetIcon((int)BCR_ZONE.PLAYER, false);
            ShowRebetIcon((int)BCR_ZONE.TIE, false);
            ShowRebetIcon((int)BCR_ZONE.BANKER, false);
            ShowRebetIcon((int)BCR_ZONE.BANKER_PAIR, false);
        }
    }

    // Rebet 이벤트 특성상 start보다 먼저 호출 될 수 있음 -> OnRcvBetRound에 포함하지 않음
    public void OnEnterStart(object param)
    {
        ChangeRound(true);
    }

    public void OnRcvBetRound(object param)
    {
        Msg_BCR_BetRound msg = param as Msg_BCR_BetRound;
        // Round 0 counts as the first round; any other value selects round-two art, subject to the
        // double-mode check in ChangeRound.
        bool firstRound = (msg.Round == 0);
        ChangeRound(firstRound);


        // REBET
        List<BCR_RebetAmount> listRebetAmount = msg.RebetAmounts;
        int listCount = listRebetAmount.Count;
        bool bShowDefault = false;
        // Only the first entry with the local USN is used, and the break ends the scan. For
        // example, RebetAmount.Player 200 and Tie 0 light the Player icon and hide the Tie icon.
        for (int i = 0; i < listCount; i++)
        {
            if(listRebetAmount[i] != null)
            {
                if (listRebetAmount[i].USN == GameDefine.MyUSN)
                {
                    bShowDefault = true;
                    ShowRebetIcon((int)BCR_ZONE.PLAYER, listRebetAmount[i].RebetAmount.Player > 0);
                    ShowRebetIcon((int)BCR_ZONE.PLAYER_PAIR, listRebetAmount[i].RebetAmount.PlayerPair > 0);
                    ShowRebetIcon((int)BCR_ZONE.TIE, listRebetAmount[i].RebetAmount.Tie > 0);
                    ShowRebetIcon((int)BCR_ZONE.BANKER, listRebetAmount[i].RebetAmount.Banker > 0);
                    ShowRebetIcon((int)BCR_ZONE.BANKER_PAIR, listRebetAmount[i].RebetAmount.BankerPair > 0);
                    break;
                }
            }
        }

        // rebet 정보가 없을 경우 모든 에이리어 끔
        if(bShowDefault == false)
        {
            ShowRebetIcon((int)BCR_ZONE.PLAYER_PAIR, false);
            ShowRebetIcon((int)BCR_ZONE.PLAYER, false);
            ShowRebetIcon((int)BCR_ZONE.TIE, false);
            ShowRebetIcon((int)BCR_ZONE.BANKER, false);
            ShowRebetIcon((int)BCR_ZONE.BANKER_PAIR, false);
        }
    }

    /// <summary>
    /// zone is used directly as an index into rebetIcon, so it must be below MAX_COUNT; the length
    /// guard skips the call when the array has any other size.
    /// </summary>
    public void ShowRebetIcon(int zone, bool show)
    {
        if (rebetIcon.Length != (int)BCR_ZONE.MAX_COUNT)
            return;

        CommonTools.SetActive(rebetIcon[zone], show);
    }

    /// <summary>
    /// Both lists are written in either branch, so art left over from the other round is cleared.
    /// The new round's art is switched on before the old round's art is switched off.
    /// </summary>
    private void ChangeRound(bool firstRound)
    {
        // Outside double mode only round-one art applies, whatever round was passed.
        if (NmSingletonMono<BaccaratDataPool>.Instance.isDoubleMode == false)
            firstRound = true;

        if (firstRound)
        {
            for (int i = 0; i < countRound1; i++)
            {
                CommonTools.SetActive(listMultiplyRound1[i], firstRound);
            }

            for (int i = 0; i < countRound2; i++)
            {
                CommonTools.SetActive(listMultiplyRound2[i], !firstRound);
            }
        }
        else
        {
            for (int i = 0; i < countRound2; i++)
            {
                CommonTools.SetActive(listMultiplyRound2[i], !firstRound);
            }

            for (int i = 0; i < countRound1; i++)
            {
                CommonTools.SetActive(listMultiplyRound1[i], firstRound);
            }
        }
    }
}
