/*
 * Holds one label and sets its text to the day-of-week string it is given.
 */
using UnityEngine;

public class PopupDayOfWeekNoticeItem : MonoBehaviour {

    [SerializeField]
    private UILabel dayOfWeekLabel;
    public void SetDayOfWeek(string _value)
    {
        dayOfWeekLabel.text = _value;
    }
}
