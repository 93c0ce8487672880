/*
 * Loading popup with an optional timeout. Initialize restarts the timer, and a timeout of 0 or
 * less means none. On timeout the callback runs and the popup closes. Closing or changing
 * visibility cancels any pending timeout.
 */
using UnityEngine;
using System;

public class PopupLoading : PopupBase<PopupLoading>
{
    Action onTimeout;
    
    public void Initialize(float timeout, Action onTimeout)
    {
        // Cancelling here keeps a repeated Initialize call from leaving an older timer running.
        CancelInvoke("OnTimeout");

        this.onTimeout = onTimeout;
        if (timeout > 0f)
            Invoke("OnTimeout", timeout);
    }

    void OnTimeout()
    {
        if(onTimeout != null)
            onTimeout();
        
        OnClose();
    }

    public override void OnClose()
    {
        CancelInvoke("OnTimeout");
        
        base.OnClose();
    }

    public override void Visible(bool show)
    {
        CancelInvoke("OnTimeout");

        base.Visible(show);
    }
}
