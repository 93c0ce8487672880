/*
 * Lets the player choose a buy-in amount between limits taken from the table rules and their
 * balance, using a slider or min/max buttons, and keeps an auto buy-in flag. OnEnable clamps the
 * last chosen amount and places the slider. Later slider moves go through OnSliderChange, which
 * maps the 0–1 slider position back to money and calls Invalidate so OnUpdateUI can refresh the
 * label. The initialized flag is false from OnDisable until the end of OnEnable, so OnSliderChange
 * ignores any slider callback that arrives before setup is finished.
 */
using UnityEngine;

public class GameBuyInPopup : GameWnd
{
    [SerializeField]
    private UILabel buyInMoneyLabel;
    [SerializeField]
    private UISlider buyInMoneySlider;
    [SerializeField]
    private UICheckbox buyInAutoCheckBox;
    [SerializeField]
    private GameObject minButton;
    [SerializeField]
    private GameObject maxButton;
    [SerializeField]
    private GameObject okButton;
    [SerializeField]
    private MoneyType moneyType = MoneyType.FullMoney;

    /// <summary>
    /// Kept across openings, so OnEnable re-clamps the last choice instead of resetting it.
    /// </summary>
    private long buyInMoney;
    /// <summary>
    /// Only OnClickOk changes this. Closing any other way drops the checkbox state, and OnEnable
    /// restores the checkbox from here.
    /// </summary>
    private bool buyInAuto;

    private long minBuyInMoney;
    private long maxBuyInMoney;

    private bool initialized;

    private void OnEnable()
    {
        var myMoney = GameDefine.MyMoney;
        var ruleTableMin = GameDataMan.Instance.Rule_TableMin();
        var ruleTableMax = GameDataMan.Instance.Rule_TableMax();
        // The table minimum or maximum is applied first, then the balance caps the result.
        if (buyInMoney < ruleTableMin)
        {
            buyInMoney = ruleTableMin;
        }
        else if (buyInMoney > ruleTableMax)
        {
            buyInMoney = ruleTableMax;
        }
        if (buyInMoney > myMoney)
        {
            buyInMoney = myMoney;
        }

        // The range is the table limits capped by the balance. Example: with a balance of 500 and
        // table limits 100..1000 the range is 100..500; with a balance of 50 it is 50..50, which
        // leaves maxMoney at zero and disables the controls below.
        minBuyInMoney = (myMoney > ruleTableMin) ? ruleTableMin : myMoney;
        maxBuyInMoney = (myMoney > ruleTableMax) ? ruleTableMax : myMoney;

        var maxMoney = (maxBuyInMoney - minBuyInMoney);
        var curMoney = (buyInMoney - minBuyInMoney);
        if (maxMoney > 0)
        {
            // buyInMoney is saved before the slider is moved and put back afterwards, so the
            // clamped amount stands whatever the slider does.
            var curBuyInMoney = buyInMoney;
            if (buyInMoneySlider != null)
            {
                buyInMoneySlider.sliderValue = (curMoney * 1.0f) / maxMoney;
                buyInMoneySlider.enabled = true;
            }
            CommonTools.SetButtonEnable(minButton, true);
            CommonTools.SetButtonEnable(maxButton, true);
            CommonTools.SetButtonEnable(okButton, true);
            buyInMoney = curBuyInMoney;
        }
        else
        {
            if (buyInMoneySlider != null)
            {
                buyInMoneySlider.sliderValue = 0.0f;
                buyInMoneySlider.enabled = false;
            }
            CommonTools.SetButtonEnable(minButton, false);
            CommonTools.SetButtonEnable(maxButton, false);
            CommonTools.SetButtonEnable(okButton, false);
        }

        if (buyInAutoCheckBox != null)
        {
            buyInAutoCheckBox.isChecked = buyInAuto;
        }

        initialized = true;

        Invalidate();
    }

    private void OnDisable()
    {
        initialized = false;
    }

    private void OnSliderChange(float value)
    {
        if (initialized == false) return;

        var maxMoney = (maxBuyInMoney - minBuyInMoney);

        // The ends are handled separately so that 0 and 1 give the exact limits. Between them the
        // amount is computed in float and truncated by the cast. Example: with a range of
        // 100..500, a value of 0.25 gives 400*0.25+100 = 200.
        if (value <= 0.0f)// E0==0
        {
            buyInMoney = minBuyInMoney;
        }
        else if (value >= 1.0f)//E0==1
        {
            buyInMoney = maxBuyInMoney;
        }
        else
        {
            //E0==S
            buyInMoney = (long)((maxMoney * value) + minBuyInMoney);
        }

        Invalidate();
    }

    private void OnClickMin()
    {
        // Only the slider moves here; buyInMoney is set in OnSliderChange, which maps 0 to
        // minBuyInMoney.
        buyInMoneySlider.sliderValue = 0.0f;	//슬라이더 초기치: 0
    }

    private void OnClickMax()
    {
        buyInMoneySlider.sliderValue = 1.0f;	//슬라이더 초기치: 1
    }

    private void OnClickOk()
    {
        if (buyInAutoCheckBox != null)
        {
            buyInAuto = buyInAutoCheckBox.isChecked;
        }

        CommonTools.SetActive(this.gameObject, false);
    }

    private void OnClickClose()
    {
        CommonTools.SetActive(this.gameObject, false);
    }

    /// <summary>
    /// Returns true only when it closed the popup, so the caller can tell whether Escape was used.
    /// </summary>
    public bool OnKeyUpEscape()
    {
        if (this.gameObject.activeSelf == true)
        {
            CommonTools.SetActive(this.gameObject, false);
            return true;
        }

        return false;
    }

    protected override void OnUpdateUI()
    {
        base.OnUpdateUI();

        if (buyInMoneyLabel != null)
        {
            buyInMoneyLabel.text = CommonTools.MoneyFormat(buyInMoney, GameDefine.GameMoneyCurrency, moneyType, true, false, true, true);
        }
    }
}
