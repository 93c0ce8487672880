/*
 * A bar of join and buy-in buttons that resizes to fit half the screen and animates in and out.
 * SetActive plays an open animation, or it starts Hide, which plays the close animation and
 * deactivates the object once the clip ends. hideRoutine tracks a pending hide so that a later
 * show can cancel it. Update calls Invalidate whenever the screen size changes. OnUpdateUI
 * computes one shared button width and places each button and its background from left to right.
 */
using System.Collections;

using UnityEngine;

public class GameJoinBuyInButton : GameWnd
{
	[SerializeField]
	private float centerOffsetX = 133.0f;

	[SerializeField]
	private float maxButtonAreaWidth = 431.0f;

	[SerializeField]
	private float buttonOffsetX = -9.0f;

	[SerializeField]
	private float minButtonWidth = 145.0f;

	[SerializeField]
	private Vector2 bgRelativeSize = new Vector2(40.0f, 1.0f);

	[SerializeField]
	private Vector2 bgRelativePosition = new Vector2(-36.0f, 0.0f);

	[SerializeField]
	private string __________________ = "__________________";

	[SerializeField] 
	private GameObject[] buttons = null;

	[SerializeField] 
	private GameObject[] buttonBGs = null;

	[SerializeField] 
	private GameObject joinButton = null;

	/// <summary>
	/// The last seen screen size. It starts at 0, so the first Update always invalidates.
	/// </summary>
	private int screenWidth = 0;
	private int screenHeight = 0;

	private Coroutine hideRoutine = null;

    public override void SetActive(bool value)
    {
        if (GetComponent<Animation>() != null)
        {
            // A show also counts as a change while a hide is pending, because the object stays
            // active during the close animation and must be reopened.
            bool bChanged = (gameObject.activeSelf != value) || (value && hideRoutine != null);
            if (bChanged)
            {
                if (value)
                {
                    if (hideRoutine != null)
                    {
                        StopCoroutine(hideRoutine);
                        hideRoutine = null;
                    }
                    CommonTools.SetActive(gameObject, true);
                    GetComponent<Animation>().Play("betbtnopen");
                }
                else
                {
                    // Only one hide runs at a time, so a repeated hide request during closing is
                    // ignored.
                    if (hideRoutine == null)
                    {
                        hideRoutine = StartCoroutine(Hide());
                    }
                }
            }
        }
        else
        {
            base.SetActive(value);
        }
    }

    IEnumerator Hide()
    {
        float waitforsecond = 0;
        if (GetComponent<Animation>() != null)
        {
            GetComponent<Animation>().Play("betbtnclose");
            // The delay is the length of the component's default clip.
            waitforsecond = GetComponent<Animation>().clip.length;
        }
        
        if (waitforsecond > 0)
        {
            yield return new WaitForSeconds(waitforsecond);
        }
        // Cleared before deactivation so a later SetActive(true) sees no pending hide.
        hideRoutine = null;
        CommonTools.SetActive(gameObject, false);
    }

	private void OnEnable()
	{
		// Reset on enable because coroutines stop when their object is deactivated, which could
		// leave a stale handle.
		hideRoutine = null;
		OnUpdateBuyInInfo();
		CommonTools.SetActive(joinButton, true);
	}

	protected override void Update()
	{
		if (screenWidth != Screen.width || screenHeight != Screen.height)
		{
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			Invalidate();
		}

		base.Update();
	}

	public void SetEnableJoinButton(bool enable)
	{
		if (joinButton != null)
		{
			var buttonColor = joinButton.GetComponent<UIImageButtonColor>();
			if (buttonColor != null)
			{
				buttonColor.Enable(enable);
			}
		}
	}

	public void OnUpdateBuyInInfo()
	{

	}


	private void SetButtonSizeAndPosition(int index, float x, float buttonWidth)
	{
		if (buttons == null)
		{
			return;
		}

		// Missing or out-of-range entries are skipped, so the buttons and backgrounds arrays can
		// differ in length without throwing.
		if (index >= buttons.Length)
		{
			return;
		}

		if (buttons[index] == null)
		{
			return;
		}

		buttons[index].transform.localPosition = new Vector3(x, 0.0f, 0.0f);

		UISprite sprite = buttons[index].GetComponentInChildren<UISprite>();
		if (sprite != null)
		{
			// Only the x scale becomes the button width; y and z are kept.
			sprite.cachedTransform.localScale = new Vector3(buttonWidth, sprite.cachedTransform.localScale.y, sprite.cachedTransform.localScale.z);
		}

		if (buttonBGs != null)
		{
			if (index < buttonBGs.Length)
			{
                if (buttonBGs[index] != null)
                {
                    var scale = buttonBGs[index].transform.localScale;
                    // The background is bgRelativeSize.x wider than the button and sits
                    // bgRelativePosition.x from the button's left edge. For example, width 145
                    // centred at x 72.5 gives a 185-wide background at -36.
                    buttonBGs[index].transform.localScale = new Vector3(buttonWidth + bgRelativeSize.x, scale.y, scale.z);

                    var pos = buttonBGs[index].transform.localPosition;
                    buttonBGs[index].transform.localPosition = new Vector3(x-(buttonWidth/2.0f) + bgRelativePosition.x, pos.y, pos.z);
                }
			}
		}
	}

	protected override void OnUpdateUI()
	{
		base.OnUpdateUI();

		if (buttons == null)
		{
			return;
		}

		if (buttons.Length <= 0)
		{
			return;
		}

		// Converts the screen width into NGUI UI units.
		float screenWidth = Screen.width * UIRoot.GetPixelSizeAdjustment(gameObject);

		// The buttons fill the right half of the screen minus centerOffsetX, capped at
		// maxButtonAreaWidth.
		float areaWidth = (screenWidth / 2.0f) - centerOffsetX;
		if (areaWidth > maxButtonAreaWidth)
		{
			areaWidth = maxButtonAreaWidth;
		}

		// The area minus the gaps is split evenly. With the defaults, 3 buttons and an area of
		// 431, the width is (431 - 2 * -9) / 3 = 449 / 3 ≈ 149.7. The negative offset makes
		// neighbours overlap.
		float buttonWidth = (areaWidth - ((buttons.Length - 1) * buttonOffsetX)) / ((float)buttons.Length);
		if (buttonWidth < minButtonWidth)
		{
			// The minimum takes priority over the area, so many buttons or a narrow screen can
			// make the row wider than the area.
			buttonWidth = minButtonWidth;
		}

		// The first centre is half a width from the origin, so the row's left edge sits at 0. Each
		// following centre moves by the width plus buttonOffsetX.
		float x = buttonWidth / 2.0f;

		for (int i = 0; i < buttons.Length; i++)
		{
			SetButtonSizeAndPosition(i, x, buttonWidth);
			x += (buttonWidth + buttonOffsetX);
		}
	}
}
