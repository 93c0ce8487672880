/*
 * A confirmation popup that passes its shared data table to the callback for the button pressed
 * and then hides itself. The table is cleared on disable, so callers must fill it each time the
 * popup is shown.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameConfirmPopup : MonoBehaviour
{
    public Action<Hashtable> onClickOk;

    public Action<Hashtable> onClose;

    public Hashtable data = new Hashtable();

    private void OnDisable()
    {
        data.Clear();
    }

    public void OnClickOk()
    {
        if (onClickOk != null)
        {
            onClickOk(data);
        }

        CommonTools.SetActive(gameObject, false);
    }

    public void OnClickClose()
    {
        if (onClose != null)
        {
            onClose(data);
        }

        CommonTools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Returns true only when an open popup was closed, which tells the caller whether Escape was
    /// handled.
    /// </summary>
    public bool OnKeyUpEscape()
    {
        if (gameObject.activeSelf)
        {
            CommonTools.SetActive(gameObject, false);
            return true;
        }

        return false;
    }
}
