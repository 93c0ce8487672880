using UnityEngine;

/// <summary>
/// Main UI of a game room, owned by the room's GameMain (GameMain.GetUI). Each game derives its
/// own, e.g. BaccaratMainUI.
/// </summary>
public class GameMainUI : GameWnd
{
	/// <summary>
	/// Returns the room UI to the look of a room just entered: the chat panel closed and no unread
	/// chat counted. Subclasses reset their own parts after calling base.
	/// </summary>
	public virtual void InitializeUIStatus()
	{
		GameChat.SetActive(false);
		KLP.KLPMessageMonoSingleton<GameModule>.Instance.UnreadChatCount = 0;

		Invalidate();
	}
}
