/*
 * Fades tweenTarget's saturation between enableSaturation and disableSaturation, through
 * TweenSaturation, to mirror whether this object's Collider is enabled. Changes made through
 * isEnabled tween over 0.15 s, while OnEnable applies the current state at once.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Saturation")]
public class UIButtonSaturation : MonoBehaviour
{
    /// <summary>
    /// 버튼 enable 확인
    /// </summary>
    public bool isEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c && c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (null == c)
                return;

            // Only a real change of the collider state starts a tween; without a collider the
            // setter does nothing.
            if( c.enabled != value )
            {
                c.enabled = value;
                UpdateSaturation( value, false );
            }
        }
    }

    public GameObject tweenTarget;
    [Range(0,1)]
    public float disableSaturation;
    [Range(0, 1)]
    public float enableSaturation = 1;

    protected void OnEnable()
    {
        UpdateSaturation( isEnabled, true );
    }

    public void UpdateSaturation( bool shouldBeEnabled, bool immediate )
    {
        if (tweenTarget)
        {
            float to = shouldBeEnabled ? enableSaturation : disableSaturation;
            TweenSaturation tp = TweenSaturation.Begin(tweenTarget, 0.15f, to);
            // Jumps straight to the end value and disables the tween, so no fade plays.
            if (immediate)
            {
                tp.saturation = to;
                tp.enabled = false;
            }
        }
    }
}
