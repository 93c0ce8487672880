/*
 * An NGUI button whose isEnabled getter returns the last value assigned, starting at true, instead
 * of the base class's answer. The setter still forwards to the base.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/ButtonExt")]
public class UIButtonExt : UIButton
{
    bool isButtonEnabled = true;

    public override bool isEnabled
    {
        get { return isButtonEnabled; }
        set
        {
            isButtonEnabled = value;
            base.isEnabled = value;
        }
    }
}
