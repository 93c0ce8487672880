/*
 * Drives a scrollable NGUI row of betting chips where a five-slot money table decides how much
 * each bet places, and the buttons, checkboxes and scroll position follow the player's money.
 * InitBetChipTable stores the table, selects the slot that matches a target amount, writes the
 * labels (the fifth always reads MAX) and checks that slot through OnClickChip2.
 * GetSelectedChipMoney then turns the selected slot into a bet amount. Awake subscribes
 * OnChangeMoney to GameDefine.onChangeMyMoney and OnDestroy removes it, so each money change
 * re-runs UpdateAvailableChipsPMCR. SettingChips supplies the chip value lists used to scroll the
 * row, and SpringPanel eases the row back inside the panel after drags.
 */
using System.Collections.Generic;

using UnityEngine;
using static PokerChipsCommon;
using System;

public class BettingChip : MonoBehaviour
{
    /// <summary>
    /// Handed to the SpringPanel that Centering starts, so it runs when a centering animation ends.
    /// </summary>
    [SerializeField] public SpringPanel.OnFinished      onFinished;

    [SerializeField] public UIDraggablePanel            dragPanel;
    [SerializeField] public UIGrid                      listGrid;
    [SerializeField] public UICenterOnChild uiCenter;

    /// <summary>
    /// OnEnable keys these by chip money, and UpdateAvailableChipsPMCR reads slots 0 to 3 directly,
    /// so at least four entries are expected. AdjustOptionCanBeNone reads this array by grid child
    /// index, so its order must match the grid's children.
    /// </summary>
    [SerializeField] public PokerChip[]                 itemList;               //chip script list{pokerchip}
    /// <summary>
    /// Shared by every SpringPanel this class starts, for both bounds restriction and centering.
    /// </summary>
    [SerializeField] public float                       springStrength = 15;    //tween speed
    [SerializeField] public UIButton scrollLeft;
    [SerializeField] public UIButton scrollRight;                                                       

    /// <summary>
    /// Indexed by selectedChipPMCR, so its order must match the betting slots.
    /// </summary>
    [SerializeField] private List<UICheckbox>           checkboxList = new List<UICheckbox>();
    /// <summary>
    /// Rebuilt on every OnEnable. Dictionary.Add throws if two chips map to the same money, so each
    /// chip in itemList needs a distinct value.
    /// </summary>
    private Dictionary<long, PokerChip>                 itemDic = new Dictionary<long, PokerChip>();
                                                     
    /// <summary>
    /// Enum selection kept apart from selectedChipPMCR. Only OnClickChip and SetSelectedChip change
    /// it after Awake.
    /// </summary>
    public PokerChipsCommon.CHIPMONEY                   selectedChip = PokerChipsCommon.CHIPMONEY.Chip_1;
    public float                                        scrollAmount = 1f;
    /// <summary>
    /// Raised by SetSelectedChip with the chosen chip's money value.
    /// </summary>
    public Action<long>                                 onSelectedChip;
    /// <summary>
    /// Set together with centerChipMoneys by SettingChips. GetPossibleBetIndex and MoneyToChipName
    /// read it in order, with MoneyToChipName walking from the last entry as the largest.
    /// </summary>
    private List<long>                                  chipMoneys;
    private List<long>                                  centerChipMoneys;
    private bool                                        enableBetting = true;

    [HideInInspector]
    public int                                          CHIP_INDEX_0;
    [HideInInspector]
    public int CHIP_INDEX_1 = 1;
    [HideInInspector]
    public int CHIP_INDEX_2 = 2;
    [HideInInspector]
    public int CHIP_INDEX_3 = 3;
    [HideInInspector]
    public int CHIP_INDEX_4 = 4;
    /// <summary>
    /// Slots 0 to 3 hold fixed chip amounts and slot 4 holds the total cap used by the MAX choice.
    /// InitBetChipTable replaces this with the caller's list instance, so later changes the caller
    /// makes to that list show up here.
    /// </summary>
    private List<long> bettingMoneyTable = new List<long> { 0, 0, 0, 0, 0 };
    public List<UILabel>                                bettingChipLabels;

    void Awake()
    {
        // Turning off the panel's own restriction leaves OnDragFinished to pull the row back with
        // a spring.
        if (dragPanel != null)
        {
            dragPanel.restrictWithinPanel = false;
            dragPanel.onDragFinished = OnDragFinished;
        }

        selectedChip = PokerChipsCommon.CHIPMONEY.Chip_1;
        GameDefine.onChangeMyMoney += OnChangeMoney;
    }

    void OnEnable()
    {
        // The lookup is filled before the refresh below because SetSelectedChip depends on it.
        if (itemList != null)
            {
            itemDic.Clear();
            for (int i = 0; i < itemList.Length; i++)
                {
                if (itemList[i] != null)
                    {
                    itemDic.Add(PokerChipsCommon.ChipMoneyToLong(itemList[i].chipMoney), itemList[i]);
                    }
                }
            }
        // autoChange is true when the selected slot is unchecked or its button is disabled, so the
        // selection may move to an affordable slot.
        UpdateAvailableChipsPMCR(GameDefine.MyMoney, !IsSelectedChipEnabled());
        GameTutorial.Instance.SetMessage(GameTutorial.Stage.Betting, 0);
        }

    void Start()
    {
        }

    void OnDestroy()
    {
        GameDefine.onChangeMyMoney -= OnChangeMoney;
    }

    public void SettingChips(long target, List<long> chips, List<long> centers)
    {
        chipMoneys = chips;
        centerChipMoneys = centers;
    }

    /// <summary>
    /// If no slot equals targetChipMoney, selectedChipPMCR keeps its previous value and that slot
    /// is checked again.
    /// </summary>
    public void InitBetChipTable(List<long> chips, long targetChipMoney)
    {
        
        bettingMoneyTable = chips;
        for (int i = 0; i < chips.Count; i++)
        {
            if(chips[i] == targetChipMoney)
            {
                selectedChipPMCR = i;
                break;
            }
        }
        UpdateBetChipTable();
        OnClickChip2(selectedChipPMCR);
    }

    /// <summary>
    /// Writes a formatted amount for every slot but the last, then fixes the fifth label to MAX.
    /// With {100, 500, 1000, 5000, 50000}, four labels show amounts and the fifth shows MAX. This
    /// expects five entries in both the table and the labels.
    /// </summary>
    public void UpdateBetChipTable()
    {
        for (int i = 0; i < bettingMoneyTable.Count - 1; i++)
        {
            bettingChipLabels[i].text = CommonTools.MoneyFormatKoreanPoint(bettingMoneyTable[i]);
        }
        bettingChipLabels[4].text = "MAX";
    }

    /// <summary>
    /// For MAX the bet is the remaining cap, table[4] minus sumBetted, clipped to money. With a cap
    /// of 10000, 7000 already bet and 5000 held, the result is 3000; with 2000 held it is 2000. A
    /// fixed slot returns its whole amount, or 0 when money cannot cover it (400 held against a 500
    /// slot gives 0).
    /// </summary>
    public long GetSelectedChipMoney(long money, long sumBetted)
    {
        if (selectedChipPMCR == 4)
        {
            long sumMoneyTable = bettingMoneyTable[4];
            long pMCRBetting = sumMoneyTable - sumBetted;
            if (money <= pMCRBetting)
            {
                return money;
            }
            else
            {
                return pMCRBetting;
            }
        }
        else
        {
            if (money < bettingMoneyTable[selectedChipPMCR])
            {
                return 0;
            }
            else
            {
                return bettingMoneyTable[selectedChipPMCR];
            }
        }
    }

    /// <summary>
    /// Same rule as GetSelectedChipMoney, except that MAX returns 0 when
    /// DataPool.MyInfo.Instance.PokerMoney is 0.
    /// </summary>
    public long GetSelectedChipMoneyBaccarat(long money, long sumBetted, Lordedor.Protocol.Baccarat.BCR_ZONE zone)
    {
        if (selectedChipPMCR == 4)
        {
            if(DataPool.MyInfo.Instance.PokerMoney == 0)
            {
                return 0;
            }
            long sumMoneyTable = bettingMoneyTable[4];
            long pMCRBetting = sumMoneyTable - sumBetted;
            if (money <= pMCRBetting)
            {
                return money;
            }
            else
            {
                return pMCRBetting;
            }
        }
        else
        {
            if (money < bettingMoneyTable[selectedChipPMCR])
            {
                return 0;
            }
            else
            {
                return bettingMoneyTable[selectedChipPMCR];
            }
        }
    }

    public bool IsSelectedChipPMCR()
    {
        return selectedChipPMCR == 4;
    }

    /// <summary>
    /// Needs both value lists to be non-empty. It shows only chips whose money appears in
    /// chipMoneys.
    /// </summary>
    private void UpdateChips()
    {
        if (chipMoneys == null || chipMoneys.Count <= 0)
            return;

        if ((centerChipMoneys == null || centerChipMoneys.Count <= 0))
            return;
        
        for (int i = 0; i < itemList.Length; i++)
        {
            if (itemList[i] != null)
            {
                long chipMoney = PokerChipsCommon.ChipMoneyToLong(itemList[i].chipMoney);
                CommonTools.SetActive(itemList[i].gameObject, chipMoneys.Exists(element => element == chipMoney));
            }
        }

        if(dragPanel != null)
        {
            Vector4 clipRange = dragPanel.panel.clipRange;
            // One cell width as a negative share of the clip width, so one wheel step scrolls
            // about one chip. A 100 cell at scale 1 in a 500 wide clip gives -0.2.
            float falseLeftMoveValue = -listGrid.cellWidth / listGrid.transform.localScale.x / clipRange.z;
            dragPanel.scrollWheelFactor = falseLeftMoveValue * 1f;
        }
    }

    public void OnChangeMoney(long money)
    {
        // autoChange stays false here, so only the button states refresh and the selection is left
        // as it is.
        UpdateAvailableChipsPMCR(money);
    }

    public void OnUpdateRoomInfo()
    {
        // Refreshes the buttons first, then scrolls so the chip from GetPossibleBetIndex sits at
        // the left edge.
        OnChangeMoney(GameDefine.MyMoney);
        int startIndex = GetPossibleBetIndex();
        PosLeftIndex(startIndex);
    }

    // Move to left enough
    private void PosLeftIndex(int index)
    {
        // The number of steps the row can scroll: the chip count minus the chips that fit in view.
        float chioceIndex = 0;
        // step 1 : get max count
        if(chipMoneys != null)
        {
            if(chipMoneys.Count > 0)
            {
                chioceIndex = chipMoneys.Count - GetVisibleCount();
            }
        }

        if(chioceIndex <= 0)
        {
            // Forced to at least 1 so the division below never divides by zero when every chip
            // already fits.
            chioceIndex = 1;
        }
        // step 2 : 0 ~ max 중에 정해짐.
        float dragIndex = (index <= chioceIndex) ? index : chioceIndex;

        // step 3 : set dragamount
        if(gameObject.activeSelf)
            dragPanel.SetDragAmount(dragIndex / chioceIndex, 0f, false);

        // Starts a spring back inside bounds in case the new drag amount overshoots.
        OnDragFinished();
    }

    public int GetPossibleBetIndex()
    {
        long myMoney = GameDefine.MyMoney;
        // step 1 : check center
        if (centerChipMoneys == null || centerChipMoneys.Count == 0) return 0;

        // If the first center chip is affordable, its position in chipMoneys is used. If that
        // value is not in chipMoneys, the code falls through to step 2.
        if (myMoney >= centerChipMoneys[0])
        {
            for (int i = 0; i < chipMoneys.Count; ++i)
            {
                if (chipMoneys[i] == centerChipMoneys[0]) return i;
            }
        }

        // step2 : find same point index
        int viewCount = GetVisibleCount();
        // Falls back to five when the panel gives no usable width.
        if (viewCount <= 0) viewCount = 5;

        for (int i = chipMoneys.Count - 1; i >= 0; i--)
        {
            if (myMoney >= chipMoneys[i])
            {
                // Puts the highest affordable chip at the right edge of the view. With 5 visible
                // and chip 6 as the highest affordable one, the result is 2; a result below 0
                // becomes 0. If no chip is affordable, the method returns 0.
                return i - (viewCount - 1) >= 0 ? i - (viewCount - 1) : 0;
            }
        }

        return 0;
    }

    private int GetVisibleCount()
    {
        if (dragPanel.panel == null && listGrid != null) return 0;

        Vector4 clipRange = dragPanel.panel.clipRange;
        // Cells that fit fully in the clip width, truncated. A 520 clip with 100 cells at scale 1
        // gives 5.
        int viewRect = (int)(clipRange.z / listGrid.cellWidth / listGrid.transform.localScale.x);

        return viewRect;
    }    

    public PokerChipsCommon.CHIPMONEY GetSelectedChip()
    {
        return selectedChip;
    }

    //칩의 money에 해당하는 트랜스폼을 찾아서 번호를 반환
    public int FindChipIndexByMoney(long chipMoney)
    {
        // Every grid child is expected to carry a PokerChip. A result of 0 means either the first
        // child or no match.
        for (int index = 0, amount = listGrid.transform.childCount; index < amount; ++index)
        {
            Transform child = listGrid.transform.GetChild(index);

            Int64 temp = PokerChipsCommon.ChipMoneyToLong(child.GetComponent<PokerChip>().chipMoney);
            
            if (temp == chipMoney) return index;
        }

        return 0;
    }

    /// <summary>
    /// A chip button is enabled only while betting is enabled and money covers that chip's value.
    /// The scroll buttons follow enable alone, and AdjustOptionCanBeNone then clears the checkboxes
    /// if nothing is left selectable.
    /// </summary>
    public void Enable(bool enable)
    {
        enableBetting = enable;

        long myMoney = GameDefine.MyMoney;

        for (int i = 0, amount = listGrid.transform.childCount; i < amount; ++i)
        {
            GameObject child = listGrid.transform.GetChild(i).gameObject;
            if (child.GetComponentsInChildren<PokerChip>() == null)
            {
                continue;
            }

            // Passing true includes inactive children. The first PokerChip found decides the value
            // for the whole child.
            PokerChip[] childPokerChips = child.GetComponentsInChildren<PokerChip>(true);

            if(childPokerChips == null || childPokerChips.Length == 0)
            {
                continue;
            }

            long temp = PokerChipsCommon.ChipMoneyToLong(childPokerChips[0].chipMoney);
            CommonTools.SetButtonEnable(child, enableBetting ? !(myMoney < temp) : false);
        }

        CommonTools.SetButtonEnable(scrollLeft, enable);
        CommonTools.SetButtonEnable(scrollRight, enable);

        AdjustOptionCanBeNone();
    }

    /// <summary>
    /// Returns the on-screen slot of the given chip, counted from the leftmost visible chip and
    /// capped at the visible count minus one. If the chip is not found at or after that leftmost
    /// chip, it returns 0.
    /// </summary>
    public int Index(GameObject at)
    {        
        int maxVisibleCount = GetVisibleCount();      
        
        Vector4 clipRange = dragPanel.panel.clipRange;

        Transform panelTrans = dragPanel.panel.cachedTransform;
        Vector3 panelCenter = panelTrans.localPosition;

        // Moves the point from the clip center to the center of the leftmost cell: half the clip
        // width to the left, then half a cell back to the right.
        panelCenter.x += clipRange.x - clipRange.z / 2f + listGrid.cellWidth / listGrid.transform.localScale.x / 2f;
        panelCenter.y += clipRange.y / 2f;
        panelCenter = panelTrans.parent.TransformPoint(panelCenter);

        // Starting from float.MaxValue lets the first active child always become the closest, and
        // inactive children are never chosen.
        float     offset = float.MaxValue;
        int       closest = 0;

        for (int index = 0, amount = listGrid.transform.childCount; index < amount; ++index)
        {
            Transform ch = listGrid.transform.GetChild(index);

            if (!ch.gameObject.activeSelf)
                continue;

            float     sqrDistX = Vector3.SqrMagnitude(ch.position - panelCenter);
            if (sqrDistX < offset)
            {
                closest = index;
                offset = sqrDistX;
            }         
        }

        for (int index = closest, amount = listGrid.transform.childCount; index < amount; ++index)
        {
            Transform child = listGrid.transform.GetChild(index);

            // With the closest chip at index 3 and the given chip at index 5, the slot is 2. With
            // 5 visible, index 10 is capped to slot 4.
            if (at == child.gameObject)
                return index - closest >= maxVisibleCount ? maxVisibleCount - 1 : index - closest;
        }

        return 0;
    }

    /// <summary>
    /// Gives the name of the first checked checkbox in list order, or an empty string when none is
    /// checked.
    /// </summary>
    public string SelectedChipName
    {
        get
        {
            //각각의 체크
            if (checkboxList != null)
            {
                for (int i = 0; i < checkboxList.Count; i++)
                {
                    if (checkboxList[i] != null)
                    {
                        if (checkboxList[i].isChecked)
                        {
                            return checkboxList[i].name;
                        }
                    }
                }
            }

            return string.Empty;
        }
    }

    private void OnDragFinished()
    {
        RestrictWithinBounds(false);
    }

    //전체 칩의 넓이를 체크해서 제한
    public Vector3 CalculateConstrainOffset(UIPanel panel, Vector2 min, Vector2 max)
    {
        float x = panel.clipRange.z * 0.5f;
        float y = panel.clipRange.w * 0.5f;

        Vector2 minBounds = new Vector2(min.x, min.y);
        Vector2 maxBounds = new Vector2(max.x, max.y);

        Vector2 minPanel = new Vector2(panel.clipRange.x - x, panel.clipRange.y - y);
        Vector2 maxPanel = new Vector2(panel.clipRange.x + x, panel.clipRange.y + y);

        return NGUIMath.ConstrainRect(minBounds, maxBounds, minPanel, maxPanel);
    }

    void RestrictWithinBounds(bool instant = false)
    {
        if (dragPanel.panel == null) return;

        Bounds bounds = dragPanel.bounds;
        Vector3 value = CalculateConstrainOffset(dragPanel.panel, bounds.min, bounds.max);

        // Offsets at or below 0.001 start no spring, so a row already in bounds is left still.
        if (value.magnitude > 0.001f)
        {
            SpringPanel.Begin(
                dragPanel.panel.gameObject,
                dragPanel.panel.cachedTransform.localPosition + value,
                springStrength);
        }
    }   

    /// <summary>
    /// The indexer throws when chip's money is not a key in itemDic, so the chip must be in
    /// itemList. The selection and the callback happen only if that chip has both a UIButton and a
    /// UICheckbox.
    /// </summary>
    private void SetSelectedChip(PokerChipsCommon.CHIPMONEY chip)
    {
        long chipMoney = PokerChipsCommon.ChipMoneyToLong(chip);              
        if (itemDic != null)
        {
            if (itemDic[chipMoney] != null)
            {
                UIButton      button = itemDic[chipMoney].GetComponent<UIButton>();
                UICheckbox    checkbx = itemDic[chipMoney].GetComponent<UICheckbox>();

                if (button != null)
                {
                    if (checkbx != null)
                    {
                        this.selectedChip = chip;

                        if (this.onSelectedChip != null)
                        {
                            this.onSelectedChip(chipMoney);
                        }
                    }
                }
            }
        }     
    }

    /// <summary>
    /// Only the enum selection changes, while selectedChipPMCR and the checkboxes stay as they are.
    /// The object is expected to carry a PokerChip.
    /// </summary>
    private void OnClickChip(GameObject chip)
    {
        if (chip == null)
        {
            return;
        }

        PokerChip pokerChip = chip.GetComponent<PokerChip>();

        this.selectedChip = pokerChip.chipMoney;
    }

    /// <summary>
    /// Index into bettingMoneyTable, checkboxList and itemList, where 4 means MAX.
    /// </summary>
    public int selectedChipPMCR = 2;
    /// <summary>
    /// Unchecks every box and then checks only the one at index, so checkboxList must have more
    /// than index entries.
    /// </summary>
    public void OnClickChip2(int index)
    {
        selectedChipPMCR = index;
        if (checkboxList != null)
        {
            // step 1 : clear otherchecked
            for (int i = 0; i < checkboxList.Count; i++)
            {
                if (checkboxList[i] != null)
                {
                    checkboxList[i].isChecked = false;
                }
            }

            // step 2 : selectedchip
            checkboxList[index].isChecked = true;
        }
        GameTutorial.Instance.SetMessage(GameTutorial.Stage.Betting, 3);
    }

    /// <summary>
    /// Finds the selected chip's position and moves the center target so the view never scrolls
    /// past either end. With 10 chips and 5 visible, the target is kept between 2 and 7: i 0 gives
    /// 2, i 9 gives 7 and i 5 gives 5. If money is not found, centerChipMoney stays 0 and nothing
    /// scrolls.
    /// </summary>
    private void TryToCenterMoney(long selectedMoney)
    {
        if(chipMoneys == null || chipMoneys.Count == 0
            || listGrid == null || listGrid.transform.childCount == 0)
        {
            return;
        }
        int visibleCount = GetVisibleCount();
        // When all chips already fit in view there is nothing to scroll.
        if(chipMoneys.Count < visibleCount)
        {
            return;
        }

        long centerChipMoney = 0;

        for (int i = 0; i < chipMoneys.Count; i++)
        {
            if(chipMoneys[i] == selectedMoney)
            {
                int maxItemIndex = chipMoneys.Count;
                int center_index = i;
                if(i < ((visibleCount - 1)/ 2))
                {
                    center_index = ((visibleCount - 1) / 2);
                }
                else if(i > maxItemIndex - ((visibleCount / 2) + 1))
                {
                    center_index = maxItemIndex - ((visibleCount / 2) + 1);
                }
                centerChipMoney = chipMoneys[center_index];
                break;
            }
        }

        if(centerChipMoney != 0)
            Centering(centerChipMoney);
    }

    private void Centering(long centerChipMoney)
    {
        if (dragPanel.panel == null || listGrid == null) return;
        Vector4 clipRange = dragPanel.panel.clipRange;
        Transform panelTrans = dragPanel.panel.cachedTransform;
        Vector3 vCenter = panelTrans.localPosition;

        vCenter.x += clipRange.x;
        // With an even count no cell sits on the clip center, so the target moves half a cell left
        // onto a cell center.
        if (GetVisibleCount() % 2 == 0)
        {
            vCenter.x -= listGrid.cellWidth / listGrid.transform.localScale.x / 2;
        }
        vCenter.y += clipRange.y;
        vCenter = panelTrans.parent.TransformPoint(vCenter);

        // Clearing momentum stops any leftover drag motion from pulling against the spring.
        dragPanel.currentMomentum = Vector3.zero;

        Transform trCenter = null;

        for (int i = 0; i < listGrid.transform.childCount; ++i)
        {
            Transform child = listGrid.transform.GetChild(i);
            if (child != null)
            {
                PokerChip chip = child.gameObject.GetComponent<PokerChip>();
                if (chip != null)
                {
                    long chipMoney = PokerChipsCommon.ChipMoneyToLong(chip.chipMoney);
                    if (chipMoney == centerChipMoney)
                    {
                        trCenter = child;
                        break;
                    }
                }
            }
        }

        if (trCenter == null) return;

        // Both points are taken into the panel's local space so that v is the local shift that
        // brings the chip onto the center.
        Vector3 cp = panelTrans.InverseTransformPoint(trCenter.position);
        Vector3 cc = panelTrans.InverseTransformPoint(vCenter);
        Vector3 v = cc - cp;

        // Axes that the drag panel cannot move along are zeroed, so a horizontal row never shifts
        // vertically.
        if (dragPanel.scale.x == 0f) v.x = 0f;
        if (dragPanel.scale.y == 0f) v.y = 0f;
        if (dragPanel.scale.z == 0f) v.z = 0f;

        if (v.magnitude > 0.001f)
        {
            SpringPanel.Begin(dragPanel.gameObject,
                 panelTrans.localPosition + v,
                 springStrength).onFinished = onFinished;
        }

    }    

    public void UpdateAvailableChipsPMCR()
    {
        UpdateAvailableChipsPMCR(GameDefine.MyMoney, !IsSelectedChipEnabled());
    }

    /// <summary>
    /// Only slots 0 to 3 get their button enabled or disabled here; the MAX button is left
    /// unchanged.
    /// </summary>
    public void UpdateAvailableChipsPMCR(long myMoney, bool autoChange = false)
    {
        int maxIndex = 0;     
        for(int i = 0; i < 4; ++i)
        {
            if (itemList[i] != null)
            {
                // step 1 : part of btn
                CommonTools.SetButtonEnable(itemList[i].gameObject, bettingMoneyTable[i] <= myMoney);
            }
        }
        
        // Auto change never moves a MAX selection.
        if (selectedChipPMCR != 4 && autoChange) 
        {
            maxIndex = 0;

            // When the selected slot costs more than the player holds, maxIndex becomes the
            // highest slot they can cover, or 0 if none. With {100, 500, 1000, ...}, 700 held and
            // slot 2 selected, it becomes 1. When the slot is still affordable maxIndex stays 0,
            // so any selection other than slot 0 moves to slot 0.
            if (myMoney < bettingMoneyTable[selectedChipPMCR])
            {
                for (int i = 0; i < bettingMoneyTable.Count; ++i)
                {
                    if (myMoney >= bettingMoneyTable[i])
                    {
                        maxIndex = i;
                    }
                }
            }

            if (selectedChipPMCR != maxIndex)
            {
                OnClickChip2(maxIndex);
            }
        }
    }

    /// <summary>
    /// The first pass looks for any active child with an enabled UIButton. The second pass lets
    /// checkboxes be empty only when none was found, and then clears them.
    /// </summary>
    private void AdjustOptionCanBeNone()
    {
        // 하나라도 선택 가능한 칩이 있는지 체크
        bool bCanBeCheckChip = false;

        if (listGrid == null)
        {
            return;
        }

        for (int i = 0, amount = listGrid.transform.childCount; i < amount; ++i)
        {
            var child = listGrid.transform.GetChild(i);
            if (child == null || child.gameObject == null || child.gameObject.activeSelf == false)
            {
                continue;
            }

            if (child.gameObject.GetComponent<UIButton>() == null)
            {
                continue;
            }

            UIButton button = child.gameObject.GetComponent<UIButton>();
            if (button.isEnabled == true)
            {
                bCanBeCheckChip = true;
                break;
            }
        }

        for (int i = 0, amount = listGrid.transform.childCount; i < amount; ++i)
        {
            var child = listGrid.transform.GetChild(i);

            if (child == null || child.gameObject == null || child.gameObject.GetComponent<UIButton>() == null)
            {
                continue;
            }

            // Reads itemList by the grid child index, so itemList must be at least as long as the
            // grid and in the same order.
            UICheckbox checkbox = itemList[i].GetComponent<UICheckbox>();
            if (checkbox != null)
            {
                //전부 선택이 불가능해 보여질 때만 칩 선택이 불가능 하도록 함
                checkbox.optionCanBeNone = !bCanBeCheckChip;
                if (!bCanBeCheckChip)
                {
                    checkbox.isChecked = false;
                }
            }
        }        
    }

    /// <summary>
    /// Greedy split of money into chip sprite names, from the largest chip down, taking at most ten
    /// of each. With {100, 500, 1000} and 2700: two 1000s leave 700, one 500 leaves 200, and two
    /// 100s leave 0, giving five names.
    /// </summary>
    public List<string> MoneyToChipName(long money)
    {
        List<string> simbols = new List<string>();

        for (int i = chipMoneys.Count - 1; i >= 0; i--)
        {
            //칩이 없으면 종료
            if (money <= 0)
                break;

            //값이 유효할 때만 계산
            if (chipMoneys[i] > 0 && chipMoneys[i] <= money)
            {
                // The remainder uses modulo by the amount taken. With the cap of ten, 25000 over
                // 1000 chips takes 10 and leaves 25000 % 10000 = 5000 for smaller chips. The
                // amount is still taken off when the chip has no sprite name.
                long maxChipCheck = (money / chipMoneys[i] >= 10) ? 10 : money / chipMoneys[i];
                string chipName = ChipMoneyToSpriteName(chipMoneys[i]);
                if (!string.IsNullOrEmpty(chipName))
                {
                    for (var s = 0; s < maxChipCheck; s++)
                    {
                        simbols.Add(chipName);
                    }
                }

                //계산이 끝나면 잔액 처리
                money = money % (chipMoneys[i] * maxChipCheck);
            }
        }

        return simbols;
    }

    /// <summary>
    /// Uses the sprite name of the first UISprite under the itemList entry with matching money, or
    /// an empty string.
    /// </summary>
    private string ChipMoneyToSpriteName(long chipMoney)
    {
        if (itemList == null)
            return string.Empty;

        for (int i = 0; i < itemList.Length; i++)
        {
            if (itemList[i] != null)
            {
                if (PokerChipsCommon.ChipMoneyToLong(itemList[i].chipMoney) == chipMoney)
                {
                    UISprite sprite = itemList[i].GetComponentInChildren<UISprite>();
                    if (sprite != null)
                    {
                        return sprite.spriteName;
                    }
                }
            }
        }

        return string.Empty;
    }    

    /// <summary>
    /// True only when the selected slot is within both lists, its checkbox is checked and its
    /// button is enabled. It is false in every other case.
    /// </summary>
    public bool IsSelectedChipEnabled()
    {
        if (checkboxList != null)
        {
            if (checkboxList.Count > selectedChipPMCR)
            {
                if (itemList != null && itemList.Length > selectedChipPMCR)
                {
                    if (checkboxList[selectedChipPMCR].isChecked)
                    {
                        UIButton button = itemList[selectedChipPMCR].GetComponent<UIButton>();
                        if (button != null)
                        {
                            return button.isEnabled;
                        }
                    }
                }
            }
        }

        return false;
    }
}
