/*
 * Keypad for entering a chip amount and showing it in Korean four-digit units. The digit,
 * backspace, clear, max and filter handlers change currentInputValue within limits taken from the
 * wallet or the safe. RefreshInputValue then rebuilds the label, for example 1억2345만 칩. With the
 * filter on, digits are entered at unitFilterValue scale and the lower unit groups are hidden.
 * PopupSafe supplies the safe amount, the safe limit, the button text and mode, and the
 * onClickConfirm delegate that receives the amount.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PopupSafeInterface : MonoBehaviour
{
    public delegate void OnClickButton(long _value);

    private const int baseUnitFilterValue = 10000; // 0 ~ 데이 조 억 만, 경

    [SerializeField]
    private UILabel currentValueLabel;
    [SerializeField]
    private UILabel confirmBtnLabel;
    [SerializeField]
    private UILabel confirmDisabledBtnLabel;
    [SerializeField]
    private GameObject confirmBtn;

    [SerializeField]
    private string numberTail = " 칩";
    /// <summary>
    /// Clamped to 0..4 in OnEnable. It sets how many of the lowest four-digit groups the filter
    /// hides and the scale of filtered digits.
    /// </summary>
    [SerializeField]
    private int filterOutUnitValue = 1;

    private long currentInputValue = 0;
    /// <summary>
    /// This cap applies until PopupSafe calls SetSafeMaxValue.
    /// </summary>
    private long safeMaxValue = 1000000000000000000L;
    private long currentSafeValue = 0L; // 입금 시 최대 입금 가능액 출력에 사용
    private long unitFilterValue = 0;

    public OnClickButton onClickConfirm = null;

    private StringBuilder stringBuilder = new StringBuilder();
    /// <summary>
    /// Toggled by OnClickFilter, and turned off by OnClickMax or when a filtered entry reaches the
    /// cap.
    /// </summary>
    private bool isFilterOutNumber = false;
    /// <summary>
    /// True for deposit mode; set through SetConfirmBtnLabel.
    /// </summary>
    private bool tisDepositFisWithraw = true;  

    //
    // MonoBehaviour Functions
    //

    void OnEnable()
    {
        // unitFilterValue becomes 10000 raised to filterOutUnitValue: 1 gives 10000, 2 gives
        // 100000000. The loop multiplies only while the product stays below long.MaxValue.
        if (0 > filterOutUnitValue)
            filterOutUnitValue = 0;

        if (4 < filterOutUnitValue)
            filterOutUnitValue = 4;

        if (1 <= filterOutUnitValue)
            unitFilterValue = baseUnitFilterValue;

        for (int i = 1; i < filterOutUnitValue; ++i)
        {
            if (long.MaxValue / unitFilterValue / baseUnitFilterValue > unitFilterValue)
                unitFilterValue *= baseUnitFilterValue;
        }
    }

    private void RefreshInputValue()
    {
        stringBuilder.Remove(0, stringBuilder.Length);
        stringBuilder.Append(numberTail);

        // The confirm button is hidden while the amount is zero or less.
        if(0L >= currentInputValue)
        {
            confirmBtn.SetActive(false);
        }
        else
        {
            confirmBtn.SetActive(true);
        }

        long value = currentInputValue;
        long bufferValue;
        
        // Finds the index of the highest four-digit group: the digit count divided by 4, minus one
        // when the count is a multiple of 4. 1234 gives 0, 12345 gives 1 and 123456789 gives 2; 0
        // has one digit and gives 0.
        int currentMaxUnitSize = value.ToString().Length / (baseUnitFilterValue.ToString().Length - 1);
        if (0 == value.ToString().Length % (baseUnitFilterValue.ToString().Length - 1))
            --currentMaxUnitSize;

        if (0 == currentMaxUnitSize) // 4자리 이하의 숫자
        {
            if(!isFilterOutNumber)
            {
                stringBuilder.Insert(0, value);
            }
            else
            {
                // In filter mode, small amounts show 0 with the filtered unit word, such as 0만.
                stringBuilder.Insert(0, GetNumberUnitWord(filterOutUnitValue));
                stringBuilder.Insert(0, 0);
            }
        }
        else
        {
            // Groups are taken from the lowest up and inserted at the front, and zero groups are
            // skipped. For 123450000, group 0 is 0 and skipped, group 1 is 2345 with 만, and group
            // 2 is 1 with 억, giving 1억2345만 칩.
            for (int unitValue = 0; unitValue <= currentMaxUnitSize; ++unitValue)
            {
                // In filter mode the lowest filterOutUnitValue groups are dropped without output.
                if(isFilterOutNumber && filterOutUnitValue > unitValue)
                {
                    value /= baseUnitFilterValue;
                    continue;
                }

                bufferValue = value % baseUnitFilterValue;
                if(0 != bufferValue)
                {
                    stringBuilder.Insert(0, GetNumberUnitWord(unitValue));
                    stringBuilder.Insert(0, bufferValue);
                }                

                if (10000 > value)
                    break;
                
                value /= baseUnitFilterValue;
            }
        }

        currentValueLabel.text = stringBuilder.ToString();
    }

    /// <summary>
    /// Returns the unit word for a four-digit group index; 0 and values above 5 have no word.
    /// </summary>
    private string GetNumberUnitWord(int _value)
    {
        switch(_value)
        {
            case 1: return "만";
            case 2: return "억";
            case 3: return "조";
            case 4: return "경";
            case 5: return "해";
            default: return string.Empty;
        }
    }
    
    public void SetSafeMaxValue(long _value)
    {
        // Lowering the cap also trims the amount already typed.
        safeMaxValue = _value;
        if(currentInputValue > safeMaxValue)
            currentInputValue = safeMaxValue;

        RefreshInputValue();
    }

    public void SetCurrentSafeValue(long _value)
    {
        currentSafeValue = _value;
    }
    
    public void SetConfirmBtnLabel(string _value, bool _TisDepositFisWithraw)
    {
        if (null != confirmBtnLabel)
            confirmBtnLabel.text = _value;

        if (null != confirmDisabledBtnLabel)
            confirmDisabledBtnLabel.text = _value;
        
        tisDepositFisWithraw = _TisDepositFisWithraw;
    }

    public void ResetInputValue()
    {
        currentInputValue = 0;
        RefreshInputValue();
    }

    private void SetInputValue(int _value)
    {
        // Only single digits 0 to 9 are accepted.
        if (0 > _value)
            return;
        if (9 < _value)
            return;

        long userMaxValue = 0L;
        // Typing is capped by the wallet amount when depositing and by the safe amount when
        // withdrawing.
        if(tisDepositFisWithraw)
                userMaxValue = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney;
            else
                userMaxValue = currentSafeValue;

        if(!isFilterOutNumber)
        {
            // The first test divides the cap instead of multiplying the input, so it cannot
            // overflow. If it fails, the exact product is compared, and otherwise the amount
            // clamps to the cap. With a cap of 5000: 400 then 7 gives 4007, 499 then 9 gives 4999,
            // and 500 then 1 gives 5000.
            if (userMaxValue / 10L - _value > currentInputValue)
            {
                currentInputValue *= 10L;
                currentInputValue += _value;
            }
            else
            {
                if (userMaxValue > currentInputValue * 10L + _value)
                {
                    currentInputValue *= 10L;
                    currentInputValue += _value;
                }
                else
                {
                    currentInputValue = userMaxValue;
                }
            }
        }
        else
        {
            if (userMaxValue / 10L - unitFilterValue * _value > currentInputValue)
            {
                // Truncates to a multiple of unitFilterValue, then adds the digit at that scale;
                // with 10000, 30000 then 5 gives 350000. Reaching the cap leaves filter mode and
                // sets the amount to the cap.
                currentInputValue = currentInputValue / unitFilterValue * unitFilterValue;
                currentInputValue *= 10L;
                currentInputValue += unitFilterValue * _value;
            }
            else
            {
                if (unitFilterValue < userMaxValue && userMaxValue > currentInputValue * 10L + unitFilterValue * _value)
                {
                    currentInputValue *= 10L;
                    currentInputValue += unitFilterValue * _value;
                }
                else
                {
                    isFilterOutNumber = false;
                    currentInputValue = userMaxValue;
                }
            }
        }

        RefreshInputValue();
    }

    private void OnClickNumber1()
    {
        SetInputValue(1);
    }

    private void OnClickNumber2()
    {
        SetInputValue(2);
    }

    private void OnClickNumber3()
    {
        SetInputValue(3);
    }

    private void OnClickNumber4()
    {
        SetInputValue(4);
    }

    private void OnClickNumber5()
    {
        SetInputValue(5);
    }

    private void OnClickNumber6()
    {
        SetInputValue(6);
    }

    private void OnClickNumber7()
    {
        SetInputValue(7);
    }

    private void OnClickNumber8()
    {
        SetInputValue(8);
    }

    private void OnClickNumber9()
    {
        SetInputValue(9);
    }

    private void OnClickNumber0()
    {
        SetInputValue(0);
    }

    private void OnClickBackspace()
    {
        // Drops the last digit; in filter mode the result is truncated again, so 350000 becomes
        // 30000.
        currentInputValue /= 10L;
        if(isFilterOutNumber)
            currentInputValue = currentInputValue / unitFilterValue * unitFilterValue;

        RefreshInputValue();
    }

    private void OnClickClear()
    {
        ResetInputValue();
    }

    private long GetMaxValue()
    {
        long maxValue = 0L;

        // For a deposit, the maximum is the whole wallet if the safe can hold it, otherwise the
        // room left. Safe 700, wallet 500 and limit 1000 give 300.
        if (tisDepositFisWithraw)
        {
            // 금고 현재 보유 칩 + 소지금이 금고 한도 이하일 경우
            if (currentSafeValue + DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney < safeMaxValue)
            {
                maxValue = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney;
            }
            else
            {
                maxValue = safeMaxValue - currentSafeValue;
            }
        }
        // 출금
        else
        {
            // For a withdrawal, the maximum is the whole safe if wallet plus safe stays under
            // limitMoney, otherwise only what fits in the wallet. limitMoney 1000, wallet 800 and
            // safe 500 give 200.
            if (currentSafeValue + DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney < DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.limitMoney)
            {
                maxValue = currentSafeValue;
            }
            else
            {
                maxValue = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.limitMoney - DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney;
            }
        }

        return maxValue;
    }

    private void OnClickFilter()
    {
        // Toggling the filter also clears the typed amount.
        isFilterOutNumber = !isFilterOutNumber;
        ResetInputValue();
    }

    private void OnClickMax()
    {
        // Max leaves filter mode so the exact value is displayed.
        isFilterOutNumber = false;
        currentInputValue = GetMaxValue();
        RefreshInputValue();
    }

    private void OnClickConfirm()
    {
        // A zero amount is ignored. After a confirm the input is cleared, whether or not a
        // delegate is set.
        if (0L >= currentInputValue)
            return;

        if (null != onClickConfirm)
            onClickConfirm(currentInputValue);

        ResetInputValue();
    }
}
