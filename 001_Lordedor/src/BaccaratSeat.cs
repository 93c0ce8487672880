/*
 * Tracks a seat as sitting or inviting: ShowSit and ShowInvite each switch one object on and the
 * other off. It also enables or disables the seat's button, and can re-enable it later through a
 * delayed Invoke of a method named in the inspector.
 */
using UnityEngine;

public class BaccaratSeat : MonoBehaviour
{
    public GameObject sit;
    public GameObject invite;

    [SerializeField]
    string methodEnable = string.Empty;

    public void Start()
    {
        CommonTools.SetActive(invite, false); // 모드 게임 텔이블마다 default로 출력 방식이 다르기 때문.
    }

    /// <summary>
    /// An unassigned sit counts as not sitting; only activeSelf is checked, not whether a parent is
    /// active.
    /// </summary>
    public bool IsSit()
    {
        bool sited = false;
        if (sit != null)
        {
            if (sit.activeSelf)
                sited = true;
        }

        return sited;
    }

    public bool IsInvite()
    {
        bool inviteed = false;
        if (invite != null)
        {
            if (invite.activeSelf)
                inviteed = true;
        }

        return inviteed;
    }

    public void ShowSit()
    {
        CommonTools.SetActive(sit, true);
        CommonTools.SetActive(invite, false);
    }

    public void ShowInvite()
    {
        CommonTools.SetActive(invite, true);
        CommonTools.SetActive(sit, false);
    }

    public void EnableButton()
    {
        CommonTools.SetButtonEnable(this.gameObject, true);
    }

    public void DisableButton()
    {
        CommonTools.SetButtonEnable(this.gameObject, false);
    }

    /// <summary>
    /// Cancels any pending call first, so only one delayed re-enable is queued. The method is
    /// looked up by the name in methodEnable, with a default delay of five seconds.
    /// </summary>
    public void AutoEnable(float delay = 5.0f)
    {
        this.StopAutoEnable();

        Invoke(this.methodEnable, delay);
    }

    public void StopAutoEnable()
    {
        CancelInvoke(this.methodEnable);
    }
}
