/*
 * Shows the disconnection popup and runs a capped reconnect loop. Each attempt increments
 * Sequence.Instance.reconnectionCount, starts the Connecting coroutine and asks MembershipManager
 * to download the app config; once the count reaches 3, the button quits the app instead.
 * Callbacks registered while the popup is enabled end the wait: a created session closes the
 * popup, while a SessionFail or a timeout brings back the retry message. Initialize starts the
 * flow and retries once on its own on the first disconnection, unless the intro is running.
 */
using UnityEngine;

using KLP;

using System;
using System.Collections;

public class PopupDisconnected : PopupBase<PopupDisconnected>
{
	public UIButton reconnect;
	public UILabel messageLabel;
	public UILabel titleLabel;
	public GameObject UIImageObj;

	float timeout = 10f;
	string currentMsg = "Popup.Disconnected.Message";

	/// <summary>
	/// Static, so a message set through SetConstantMessage blocks the two-argument SetMessage for
	/// every instance until Initialize clears it.
	/// </summary>
	static bool isConstantMessage = false;

	protected override void OnEnable()
	{
		base.OnEnable();
		Sequence.Instance.Callback.AddCallback("OnCreateSession", new Action<object>(OnCreateSession));
		Sequence.Instance.Callback.AddCallback("OnPolicePunished", new Action<object>(OnPolicePunished));
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Sequence.Instance.Callback.RemoveCallback("OnPolicePunished", new Action<object>(OnPolicePunished));
		Sequence.Instance.Callback.RemoveCallback("OnCreateSession", new Action<object>(OnCreateSession));
	}

	public void Initialize(float timeout = 10f)
	{
		this.timeout = timeout;
		StopCoroutine("Connecting");
		RetryConnecMessgae();

		isConstantMessage = false;
		messageLabel.gameObject.SetActive(true);

		// While the intro runs, the popup stays on the retry message and waits for a click instead
		// of retrying on its own.
		if (Sequence.IsActive && Sequence.Instance.RunIntro == true) 
		{
			return;
		}
		
		// Count 0 means no attempt has been made yet, so the first reconnect starts at once
		// without a click.
		if (Sequence.Instance.reconnectionCount < 1)
		{
			UIImageObj.SetActive(false);
			OnClickReconnect();
		}
	}

	void OnClickReconnect()
	{
		// The session is already authorized, so there is nothing to reconnect.
		if (Sequence.Instance.State == Sequence.ClientState.Authorized)
			return;

		if (Sequence.Instance.disconnectionState == Sequence.DisconnectionState.PolicePunished)
		{
			base.OnClose();
			return;

		} 
		else if (Sequence.Instance.reconnectionCount < 3)
		{
			// Counts 0, 1 and 2 allow an attempt. For example, count 2 becomes 3 here, and the
			// next click reaches ApplicationQuit.
			ShowLoading(true);
			Sequence.Instance.reconnectionCount++;
			StartCoroutine("Connecting");			
			MembershipManager.Instance.DownloadAppConfigJson(false, 3f, false);
		} 
		else
		{
			CommonTools.ApplicationQuit();
		}
	}

	public override void OnClose()
	{       
		// The close button also reconnects, so the popup only closes through the punishment path
		// or the session callbacks.
		OnClickReconnect();
	}

	void OnPolicePunished(object message)
	{
		StopCoroutine("Connecting");
		ShowLoading(false);
		EnableButton();
		UIImageObj.SetActive(true);
		base.OnClose();
	}

	void OnCreateSession(object message)
	{
		if (Sequence.Instance.State == Sequence.ClientState.SessionFail)
		{
			StopCoroutine("Connecting");
			RetryConnecMessgae();
		}
		else
		{
			base.OnClose();
		}	
	}

	/// <summary>
	/// If neither OnCreateSession nor OnPolicePunished stops it within timeout seconds, it marks
	/// the state AuthorizeFail and shows the retry text again.
	/// </summary>
	IEnumerator Connecting()
	{
		DisableButton();
		SetMessage("네트워크 연결 끊김", "서버 연결 중입니다.\n잠시만 기다려주세요.");
		yield return new WaitForSeconds(timeout);
		Sequence.Instance.State = Sequence.ClientState.AuthorizeFail;
		RetryConnecMessgae();
	}

	void RetryConnecMessgae()
	{
		ShowLoading(false);
		EnableButton();
		UIImageObj.SetActive(true);
		// Uses the same threshold as OnClickReconnect, so at count 3 the text announces the quit
		// that the next click performs.
		if(Sequence.Instance.reconnectionCount< 3)
		{
			SetMessage("네트워크 연결 끊김", "서버와 연결이 종료되었습니다.\r\n다시 시도 하시겠습니까?");
		}
		else
		{
			SetMessage("네트워크 연결 끊김", "서버와 연결이 되지 않습니다.\r\n게임을 종료합니다");
		}
	}

	void SetMessage(string msg)
	{
		currentMsg = msg;
		
		messageLabel.text = SettingSystem.Instance.Localize(currentMsg);
		messageLabel.gameObject.transform.localScale = new Vector3(21f, 21f, 1f);
	}

	void SetMessage(string _title, string _contents)
	{
		if (isConstantMessage == true)
		{
			return;
		}

		titleLabel.text = _title;
		messageLabel.text = _contents;
	}

	public void SetConstantMessage(string _title, string _contents)
	{
		isConstantMessage = true;

		titleLabel.text = _title;
		messageLabel.text = _contents;
	}

	void DisableButton()
	{
		CommonTools.SetButtonEnable(reconnect, false);
	}

	void EnableButton()
	{
		CommonTools.SetButtonEnable(reconnect, true);
	}
}
