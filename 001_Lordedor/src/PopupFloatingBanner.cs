/*
 * Short-lived banner with an upper and a lower text line and an optional tail above or below.
 * SetData fills it and schedules OnClose after the lifetime, which defaults to 3 seconds.
 */
using UnityEngine;

public class PopupFloatingBanner : PopupBase<PopupFloatingBanner>
{
    public enum TailFlag
    {
        NONE    = 0
        , UP    = 1
        , DOWN  = 2
    }
    [SerializeField]
    UILabel upTextLabel;
    [SerializeField]
    UILabel downTextLabel;
    [SerializeField]
    GameObject upTail;
    [SerializeField]
    GameObject downTail;

    public void SetData(string _upText, string _downText, TailFlag _tailValue, float _lifeTimeValue = 3f)
    {
        upTextLabel.text = _upText;
        downTextLabel.text = _downText;
        // NONE hides both tails. A value outside the enum leaves the tails as they were.
        switch (_tailValue)
        {
            case TailFlag.NONE:
                upTail.SetActive(false);
                downTail.SetActive(false);
                break;
            case TailFlag.UP:
                upTail.SetActive(true);
                downTail.SetActive(false);
                break;
            case TailFlag.DOWN:
                upTail.SetActive(false);
                downTail.SetActive(true);
                break;
            default:
                break;
        }
        // Uses a name-based Invoke, and a close scheduled by an earlier SetData call stays
        // pending.
        Invoke("OnClose", _lifeTimeValue);
    }
}
