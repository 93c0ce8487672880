/*
 * Message popup that closes itself. From Start it counts remainLifeTime down from maxLifeTime in
 * 0.1-second ticks, and once the value drops below zero it runs closeAction and closes.
 * SetAlphaTween can add a fade in and a later fade out.
 */
using System.Collections;

using Lordedor.Protocol;

using UnityEngine;

using System;

public class PopupMessagePMCRNoButton : PopupBase<PopupMessagePMCRNoButton>
{
    public delegate void OnListener(string msg);
    public UILabel titleText;
	public UILabel descriptionText;
    public Action closeAction;
    protected float remainLifeTime = 2f;
    protected float maxLifeTime = 2f;

    public float reservedLifeTime
    {
        // Values under 0.3 seconds are raised to 0.3. A value must be set before Start to take
        // effect, because Start copies it.
        set
        {
            if (value < 0.3) value = 0.3f;
            maxLifeTime = value;
        }
        get
        {
            return maxLifeTime;
        }
    }

    protected override void Start()
    {
        base.Start();
        if (IsInvoking("InvokeCloseCount"))
        {
            CancelInvoke("InvokeCloseCount");
        }
        remainLifeTime = maxLifeTime;
        InvokeRepeating("InvokeCloseCount", 0, 0.1f);
    }

    protected void InvokeCloseCount()
    {
        // With the default of 2 seconds, the first tick runs at time 0 and about the 21st tick
        // closes the popup, near 2 seconds. Float rounding can shift this by one tick.
        remainLifeTime -= 0.1f;
        if (remainLifeTime < 0)
        {
            CancelInvoke("InvokeCloseCount");
            if (closeAction != null)
            {
                closeAction();
            }
            OnClose();
        }
    }

    public static void ShowMessagePopup(OnListener ok)
    {
	}

    public void SetAlphaTween(float lifeTime)
    {
        StartCoroutine(ProcessAlphaTween(lifeTime));
    }

    IEnumerator ProcessAlphaTween(float lifeTime)
    {
        // Lifetimes under 1 second are raised to 1 so the wait never goes negative. For example, a
        // lifetime of 3 starts the 0.5-second fade out at 2 seconds.
        if (lifeTime < 1)
        {
            lifeTime = 1f;
        }
        TweenAlpha.Begin(gameObject, 0.5f, 1f);

        yield return new WaitForSeconds(lifeTime - 1f);

        TweenAlpha.Begin(gameObject, 0.5f, 0);
    }
};
