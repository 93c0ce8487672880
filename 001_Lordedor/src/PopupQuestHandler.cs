/*
 * This is the quest popup. When it is disabled, it requests a baccarat-mode /mission_summary, then
 * runs the onClose callback and clears it.
 */
using UnityEngine;
using System;
using KLP;

public class PopupQuestHandler : PopupBase<PopupQuestHandler> {
   
	private const string LP = "[PopupQuestHandler.";

    /// <summary>
    /// 퀘스트 다이얼로그가 닫힐 때 동작합니다.
    /// </summary>
    [HideInInspector]
    public Action onClose;

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        // 나중에 올수도 있으니 일단 먼저 함수 호출
        RefreshNoticeCount();

        if (null != onClose)
            onClose();

        // Clearing onClose makes each assigned callback fire on one close only; it has to be set
        // again before the next showing.
        onClose = null;

        base.OnDisable();
    }

    private void RefreshNoticeCount()
    {
        System.Collections.Hashtable requestMessage = new System.Collections.Hashtable();

        requestMessage.Add("game_mode", MissionGameMode.BACCARAT);

        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall(
            "/mission_summary",
            requestMessage,
            new SequenceContents.ApiHandler(KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.OnMissonSummary));
    }
}
