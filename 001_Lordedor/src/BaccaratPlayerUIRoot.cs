/*
 * Owns the panels of every seat, numbers them by array index, and turns each result notification
 * into the net win or loss shown on the matching seat's panel.
 */
using UnityEngine;
using Lordedor.Protocol;
using Lordedor.Protocol.Baccarat;
using Lordedor.Protocol.Room;

public class BaccaratPlayerUIRoot : MonoBehaviour
{
    [SerializeField]
    BaccaratPlayerUI[] playerUI;

    /// <summary>
    /// PlayerIdx is set to the array index, which OnClickPlayer later reports.
    /// </summary>
    private void Awake()
    {
        if (this.playerUI != null)
        {
            for (int i = 0; i < this.playerUI.Length; ++i)
            {
                this.playerUI[i].PlayerIdx = i;
            }
        }
    }

    void Start()
    {
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvResultNtf", OnRcvResultNtf);
    }

    public GamePlayerUI GetPlayerUI(int index)
    {
        return this.playerUI[index];
    }


    public void OnRcvResultNtf(object param)
    {
        Msg_BCR_Result bcrres = param as Msg_BCR_Result;

        BCR_PlayerResult mine;

        long get = 0;

        int count = bcrres.Results.Count;
        int myusn = GameDefine.MyUSN;

        for (int i = 0; i < count; ++i)
        {
            get = 0;

            // 딜러, 플레이어 순서대로 가져옴.
            mine = bcrres.Results[i];
            PlayerInfo pinfo = mine.PlayerInfo;

            // The seat index found from the player's USN indexes playerUI directly, so it must lie
            // within the array.
            int validindex = GameModule.GameMain.FindPlayerSeatIndex(pinfo.GameUserInfo.USN);

            int settlementCount = mine.Settlement.Settlements.Count;
            for (int j = 0; j < settlementCount; ++j)
            {
                var item = mine.Settlement.Settlements[j];

                // For each player, a settlement with Collect above zero subtracts Collect, and any
                // other settlement adds Payoff; {Collect 100} and {Payoff 250} net to +150.
                if (item.Collect > 0)
                    get -= item.Collect;
                else // 따는 돈이 있을 경우.
                    get += item.Payoff;
            }

            // isMe is true only for the local user's USN, which selects the Me win clip.
            this.playerUI[validindex].ShowGetMoney(get, myusn == pinfo.GameUserInfo.USN);
        }
    }
}
