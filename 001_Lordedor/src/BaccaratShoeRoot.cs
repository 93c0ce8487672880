/*
 * Keeps the shoe's remaining-card label in step with server messages and plays the shoe shuffle
 * effect. Snapshot, deal-card and shuffle messages set the count directly from their CardsInShoe
 * value. A hidden-card deal instead first shows four more than the server value, and the four card
 * delegates each take one off as their event fires. A shuffle message also starts the Shuffle
 * coroutine through JOB.Manager, which loops the shuffle sound for the duration of the shoe
 * animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
using Lordedor.Protocol.Baccarat;
using Lordedor.Protocol.Room;
using Lordedor.Protocol.Common;
using DrareVo.Common;
using SimpleDebugStream;

#pragma warning disable 108,114,219,618

public class BaccaratShoeRoot : MonoBehaviour
{
    /// <summary>
    /// Last count shown; OnDealHiddensStart decrements from it.
    /// </summary>
    private int _remainCount;

    [SerializeField]
    UILabel remainCount;

    [SerializeField]
    GameObject shuffleCard;

    [SerializeField]
    BaccaratEventDelegate player0;

    [SerializeField]
    BaccaratEventDelegate player1;

    [SerializeField]
    BaccaratEventDelegate banker0;

    [SerializeField]
    BaccaratEventDelegate banker1;

    /// <summary>
    /// Minimum shuffle duration in seconds; Shuffle rewrites this field, so an adjusted value
    /// carries over to later shuffles.
    /// </summary>
    [SerializeField]
    float shuffleTime = 4f;

    [SerializeField]
    string nameAniShuffleShoe = "shuffle_long";

    void Start()
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvSnapShot", OnRcvSnapShot);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvDealHiddens", OnRcvDealHiddens);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvDealCard", OnRcvDealCard);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvShuffle", OnRcvShuffle);

        if (player0 != null)
        {
            player0.onEvent0 += OnDealHiddensStart;
        }

        if (player1 != null)
        {
            player1.onEvent0 += OnDealHiddensStart;
        }

        if (banker0 != null)
        {
            banker0.onEvent0 += OnDealHiddensStart;
        }

        if (banker1 != null)
        {
            banker1.onEvent0 += OnDealHiddensStart;
        }

        // Starting at zero hides the label until the first message arrives.
        UpdateRemainCardsCount(0);
    }

    // OnRcvSnapShot
    public void OnRcvSnapShot(object param)
    {
        Msg_BCR_GameSnapShot msg = param as Msg_BCR_GameSnapShot;
        if (msg != null)
        {
            UpdateRemainCardsCount(msg.CardsInShoe);
        }
    }

    // OnRcvDealHiddens
    public void OnRcvDealHiddens(object param)
    {
        Msg_BCR_DealHiddens msg = param as Msg_BCR_DealHiddens;
        if (msg != null)
        {
            PlayDealHiddens();
            // Example: CardsInShoe 300 shows 304, and as each of the four hidden-card events fires
            // the label counts 303, 302, 301, 300, matching the server once all four are dealt.
            UpdateRemainCardsCount(msg.CardsInShoe + 4);
        }
    }

    void OnDealHiddensStart()
    {
        UpdateRemainCardsCount(--_remainCount);
    }

    // OnRcvDealCard
    public void OnRcvDealCard(object param)
    {
        Msg_BCR_DealCard msg = param as Msg_BCR_DealCard;
        if (msg != null)
        {
            UpdateRemainCardsCount(msg.DealCard.CardsInShoe);
        }
    }

    // OnRcvShuffle
    public void OnRcvShuffle(object param)
    {
        Msg_BCR_Shuffle msg = param as Msg_BCR_Shuffle;
        if (msg != null)
        {
            UpdateRemainCardsCount(msg.CardsInShoe);
        }

        // Runs even when the message cast fails, in which case the effect plays with the count
        // unchanged.
        JOB.Manager.Instance.StartJob(Shuffle());
    }

    void OnClickTest()
    {
        JOB.Manager.Instance.StartJob(Shuffle());
    }

    IEnumerator Shuffle()
    {
        AudioSource player = SoundSystem.Instance.PlaySound(BaccaratSound.Shuffle, 0f, true, false, 1f);

        Animation ani = shuffleCard.GetComponentInChildren<Animation>();
        if (ani != null)
        {
            ani.Play(nameAniShuffleShoe);
            AnimationState state = ani[nameAniShuffleShoe];
            // 애니 타임이  shuffleTime 보다 길면 shuffleTime 을 늘려 준다.
            if (shuffleTime < state.length)
            {
                shuffleTime = state.length;
            }
            else
            {
                // 셔플 타임을 너어 애니 플레이 시간으로 나누어 떨어지게
                shuffleTime -= shuffleTime % state.length;
            }
            // Worked trim: shuffleTime 4 with a 1.5-second clip gives 4 % 1.5 = 1, so the wait
            // becomes 3, exactly two plays.
            yield return JOB.Manager.Instance.WaitForSeconds(shuffleTime);
            ani.Stop();
        }

        // Without an Animation child the wait is skipped, and the looping sound stops right after
        // it starts.
        SoundSystem.Instance.StopSound(player, false);
    }

    public void PlayDealHiddens()
    {
    }

    void UpdateRemainCardsCount(int count)
    {
        _remainCount = count;

        if (remainCount != null)
        {
            remainCount.text = count.ToString();
            // Counts of zero or below hide the label.
            CommonTools.SetActive(remainCount, count > 0);
        }
    }

    void OnClickShoe()
    {
    }
}
