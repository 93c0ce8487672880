/*
 * Update alert that, once closed, lets the lobby continue its chain of popups if the lobby is
 * active.
 */
using UnityEngine;

public class PopupUpdateAlert : PopupBase<PopupUpdateAlert>
{
    protected override void Start()
    {
        base.Start();
    }

    public override void OnClose()
    {
        base.OnClose();
        if (LobbyUI.IsActive)
            LobbyUI.Instance.CheckLobbyContinuousPopup();
    }

}
