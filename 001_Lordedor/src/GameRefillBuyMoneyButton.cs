using UnityEngine;
using System.Collections;

/// <summary>
/// 충전오류시 나타나는 "충전하기" 버튼과 머니구매버튼(하이로우, 로투스)
/// (바카라는 두개의 구매버튼이 BettingButton쪽에 나온다.)
/// 
/// 2014-07-01
/// 색 때문에 투명버튼위에 터치이벤트를 받는 버튼(Bet버튼)을 하나 더 만들었다.
/// 즉, 실제 Click이벤트는 여기가 아닌 BettingButton쪽에서 받음
/// 
/// 사이즈 설정
/// 1. 전체 버튼
/// 2. 각각 버튼
/// 3. BG (주의, Animation가지고있으니 스크롤바는 childScaleBar를 이용)
/// </summary>
/// 
public class GameRefillBuyMoneyButton : GameWnd
{
    int screenWidth;
    int screenHeight;

    [SerializeField]
    GameObject[] buttons;

    [SerializeField]
    GameObject[] buttonBGs;

    [SerializeField]
    GameObject refillButton;

    [SerializeField]
    GameObject buyMoneyInfo;

    [SerializeField]
    UILabel buyMoneyLabel;

    [SerializeField]
    GameObject eventListener;

    // 전체버튼, 즉 뒤에 하얀색 그림자를 가지고있는 그림의 중앙을 기준으로 버튼의 대칭점 오프셋
    [SerializeField]
    float centerOffsetX = 133;

    // 2개의 버튼인 경우이고 동시에 각각의 버튼의 사이즈가 큰 경우 Max값을 제한
    [SerializeField]
    float maxButtonAreaWidth = 431;
    // 각각의 버튼 오프셋
    [SerializeField]
    float buttonOffsetX = -9;
    // 각각의 버튼의 최소 사이즈
    [SerializeField]
    float minButtonWidth = 145;

    [SerializeField]
    [Rename("___________________")]
    string __________________ = "__________________";

    // 각각 BG의 스케일과 위치 조정값
    [SerializeField]
    Vector2 bgRelativeSize = new Vector2(40, 1);
    [SerializeField]
    Vector2 bgRelativePosition = new Vector2(-36, 0);



    [SerializeField]
    [Rename("__________________")]
    string eventMethod = "OnCloseBuyMoney";


    /// <summary>
    /// When there is an Animation, the object is activated before "betbtnopen" is played. Hiding
    /// goes through the Hide coroutine. A call that does not change activeSelf does nothing. During
    /// Hide the object is still active, so SetActive(true) is ignored and the object still ends up
    /// inactive.
    /// </summary>
    public override void SetActive(bool value)
    {
        if (GetComponent<Animation>() != null)
        {
            bool isChanged = !(gameObject.activeSelf == value);
            if (isChanged)
            {
                if (value)
                {
                    CommonTools.SetActive(gameObject, true);

                    GetComponent<Animation>().Play("betbtnopen");
                }
                else
                {
                    StartCoroutine(Hide());
                }
            }
        }

        else
            base.SetActive(value);
    }

    /// <summary>
    /// Waits the length of the Animation's clip and then deactivates. A zero-length clip
    /// deactivates at once.
    /// </summary>
    IEnumerator Hide()
    {
        float animationTime = 0;

        if (GetComponent<Animation>() != null)
        {
            GetComponent<Animation>().Play("betbtnclose");
            animationTime = GetComponent<Animation>().clip.length;
        }

        if (animationTime > 0)
            yield return new WaitForSeconds(animationTime);

        CommonTools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Every enable hides the refill button again, so SetEnableRefillButton must be called after
    /// the object is shown.
    /// </summary>
    void OnEnable()
    {
        CommonTools.SetActive(refillButton, false);
    }

    /// <summary>
    /// Screen size is polled because no resize event is used. The fields start at 0, so the first
    /// Update always relays out.
    /// </summary>
    protected override void Update()
    {
        // Window 크기변경을 감시
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;

            Invalidate();
        }

        base.Update();
    }

    /// <summary>
    /// The refill button and the buy-money info are mutually exclusive.
    /// </summary>
    public void SetEnableRefillButton(bool enable)
    {
        CommonTools.SetActive(refillButton, enable);
        CommonTools.SetActive(buyMoneyInfo, !enable);
    }

    void OnClickRefill()
    {
    }

    void OnClickBuyMoney()
    {
    }

    /// <summary>
    /// Forwards to eventListener by method name through SendMessage.
    /// </summary>
    void OnCloseBuyMoney(object param)
    {
        if (eventListener != null)
            eventListener.SendMessage(eventMethod);
    }

    // 하나의 버튼의 X 오프셋과 Width를 자동변경함, 각각 Size와 Position 값을 바꿔줌
    // 즉, 하나의버튼은 새로운 Offset(새CenterX)만큼 버튼Width z/2 만큼 이동되어있음
    void SetButtonSizeAndPosition(int index, float x, float buttonWidth)
    {
        // index must be valid for buttons, and buttonBGs must be at least as long. x is the
        // button's center. The BG is bgRelativeSize.x wider and starts at the left edge plus
        // bgRelativePosition.x. With x = 110 and width 220, the BG is 260 wide at x = -26.
        if (buttons != null)
        {
            if (buttons[index] != null)
            {
                // 실제 클릭이벤트를 받는 곳의 Size와 Position을 변경해준다.
                buttons[index].transform.localPosition = new Vector3(
                    x,
                    0,
                    0
                    );

                UISprite s = buttons[index].GetComponentInChildren<UISprite>();
                if (s != null)
                {
                    // Width만 바꿔준다.
                    s.cachedTransform.localScale = new Vector3(
                        buttonWidth,
                        s.cachedTransform.localScale.y,
                        s.cachedTransform.localScale.z
                        );
                }

                // BG
                if (buttonBGs != null)
                {
                    if (buttonBGs[index] != null)
                    {
                        // BG의 사이즈를 바꾸어준다.
                        Vector3 tmp = buttonBGs[index].transform.localScale;
                        buttonBGs[index].transform.localScale = new Vector3(
                            buttonWidth + bgRelativeSize.x,
                            tmp.y,
                            tmp.z
                            );
                        Vector3 tmp2 = buttonBGs[index].transform.localPosition;
                        // 실제 버튼의 Position이 X의 중앙을 가르키고 있고
                        // 큰 BG는 그것보다 -X 가 있기때문에 작은값/2를 하여 -(BG/2) + bgRelativePosition에 위치하게 한다.
                        // 기본적으로 bgRelativePosition는 0,0
                        buttonBGs[index].transform.localPosition = new Vector3(
                            x - buttonWidth / 2 + bgRelativePosition.x,
                            tmp2.y,
                            tmp2.z
                            );
                    }
                }
            }
        }
    }

    protected override void OnUpdateUI()
    {
        base.OnUpdateUI();

        if (buyMoneyLabel != null)
        {
            buyMoneyLabel.text = CommonTools.MoneyFormat(DrareVo.Common.NmSingleton<GameDataMan>.Instance.Rule_TableMin(),
                MoneyCurrency.Dollar,
                MoneyType.OneUnit,
                true,
                false,
                true);
        }


        // With no buttons, only the label is updated.
        if (buttons == null || buttons.Length <= 0)
            return;

        // 1. 해상도또는 윈도우창기준 적당히 떨어진 각각의 버튼의 위치계산

		float screenWidthInNgui = Screen.width * UIRoot.GetPixelSizeAdjustment(gameObject);

		// 왼쪽, 오른쪽의 버튼 전체의 Size 계산
		float wholeButtonWidth = (screenWidthInNgui / 2) - centerOffsetX;
        // 최대값을 넘버리면 최대를 맞춘다.
        if (wholeButtonWidth > maxButtonAreaWidth)
            wholeButtonWidth = maxButtonAreaWidth;

        // 하나의 버튼의 사이즈를 구한다.
        float buttonWidth = (wholeButtonWidth - ((buttons.Length - 1) * buttonOffsetX)) / buttons.Length;
        // 만약 최소 사이즈보다 작아진다면 최소 사이즈로 고정한다.
        if (buttonWidth < minButtonWidth)
            buttonWidth = minButtonWidth;

        // 만들어진 버튼사이즈의 중앙을 기준으로 버튼은 대칭이 되게끔되어있다.
        // 고로 0 ~ buttonWidth/2 ~ buttonWidth/2 + buttonWidth ~ ...... 를 이용해서 버튼의 오프셋을 계산
        float startOffsetX = buttonWidth / 2;

        // With 1280 NGUI units and two buttons, the area is 640 - 133 = 507, capped at 431. Each
        // button is then (431 + 9) / 2 = 220 wide, centered at 110 and 321. The negative
        // buttonOffsetX makes them overlap by 9. At 800 units the size would be 138, so it is
        // raised to 145 and the row exceeds the area.
        for (int i = 0; i < buttons.Length; ++i)
        {
            // SetButtonSizeAndPosition은 버튼의 이동은 Offset으로 배치되므로 크기가 절반 만큼 이동되어 배치된다
            SetButtonSizeAndPosition(i, startOffsetX, buttonWidth);

            // Current(최종 목표값) + buttonWidth(손이 짧아서가 아니라 버튼사이의 간격을 위해 더한다.)
            startOffsetX += buttonWidth + buttonOffsetX;
        }
    }
}
