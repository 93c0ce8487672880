/*
 * Decides whether to show a first-play guide before entering a game, then runs the caller's
 * callback. For blackjack multi and baccarat, a per-user PlayerPrefs flag skips the check once
 * set. Without the flag, the server play record is fetched and the guide popup is shown only if
 * that game's total play count is zero. Complete, reached directly or from the popup, sets the
 * flag and then runs the callback.
 */
using System;
using System.Collections.Generic;
using Lordedor.Protocol;
using DrareVo.Common;
using UnityEngine;

public class GameGuide : NmSingleton<GameGuide>
{
    private const string keyString = "CompleteGameGuide";

	private string keyStringUsn = string.Empty;

	private Action Callback;

	private GALVELIOGameSSN gameSsn;

	public void Start(GALVELIOGameSSN Ssn, Action callback)
	{
		Callback = callback;

		gameSsn = Ssn;

		if (gameSsn == GALVELIOGameSSN.NGSSN_BLACKJACK_MULTI || gameSsn == GALVELIOGameSSN.NGSSN_BACCARAT)
		{
			// Adding gameSsn to the string uses the enum's name, so each game gets its own flag
			// key.
			keyStringUsn = CommonTools.GetStringConcatUSN(GameGuide.keyString + gameSsn);

			if (PlayerPrefs.HasKey(keyStringUsn))
			{
				this.EnterGame();
			}
			else
			{
				KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/play_info", this.OnGetPlayRecord);
			}
		}
		else
		{
			// Other games skip the guide and enter at once.
			this.EnterGame();
		}
	}

	private void Complete()
	{
		PlayerPrefs.SetString(keyStringUsn, "complete");
		this.EnterGame();
	}

	private void EnterGame()
	{
		if (Callback != null)
			Callback();
	}

	private void OnGetPlayRecord(object message, object jsonData)
	{
		Dictionary<string, object> jsonObj = message as Dictionary<string, object>;
		Dictionary<string, object> blackjack_play_info = jsonObj["play_info_blackjack"] as Dictionary<string, object>;
		// The count must be a boxed long or the cast throws InvalidCastException; a missing key
		// throws KeyNotFoundException.
		long blackjackTotalPlayCnt = (long)blackjack_play_info["total_play_cnt"];

		Dictionary<string, object> baccarat_play_info = jsonObj["play_info_bacara"] as Dictionary<string, object>;
		long baccaratTotalPlayCnt = (long)baccarat_play_info["total_play_cnt"];

		if ((gameSsn == GALVELIOGameSSN.NGSSN_BLACKJACK_MULTI && blackjackTotalPlayCnt == 0) ||
            (gameSsn == GALVELIOGameSSN.NGSSN_BACCARAT && baccaratTotalPlayCnt == 0))
		{
			// Complete is handed to the popup as its callback.
			PopupGameGuide popup = PopupTools.CreatePopupGameGuide(gameSsn, Complete, PopupLayer.Max);
		}
		else
		{
			Complete();
		}
	}
}
