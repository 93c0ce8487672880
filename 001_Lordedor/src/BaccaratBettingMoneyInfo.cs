/*
 * Unity component showing two money figures, the table total and the player's own bet, formatted
 * with CommonTools. Setting either property invokes a change delegate that rewrites its labels.
 * Start subscribes those delegates only after zeroing the values, so labels keep their scene text
 * until the first SetMoney. ShowMyMoney and SetMoney choose which of the two panels is visible.
 */
using UnityEngine;

public class BaccaratBettingMoneyInfo : MonoBehaviour
{
  private delegate  void DelegateMoneyChange(long money)  ;
  
  [SerializeField]
  private UILabel labelMoneyAllOnly ;
  
  [SerializeField]
  private UILabel labelMoneyAll ;
  
  [SerializeField]
  private UILabel labelMoneyMine ;
  
  [SerializeField]
  private UISpriteFittedLabels infoAll ;
  
  [SerializeField]
  private UISpriteFittedLabels infoMine ;
  
  private DelegateMoneyChange delegateMoneyAllChange ;
  
  private DelegateMoneyChange delegateMoneyMineChange ;
  
  private long _moneyAll;
  
  private long _moneyMine;
  #region   Properties
  private long moneyAll
  {
    #region   Get/Set
    get
    {
      return _moneyAll;
      
    }
    set
    {
      _moneyAll = value;
      if (delegateMoneyAllChange != null)
      {
        delegateMoneyAllChange(_moneyAll);
      }
      
    }
    #endregion
  }
  private long moneyMine
  {
    #region   Get/Set
    get
    {
      return _moneyMine;
      
    }
    set
    {
      _moneyMine = value;
      if (delegateMoneyMineChange != null)
      {
        delegateMoneyMineChange(_moneyMine);
      }
      
    }
    #endregion
  }
  #endregion
  #region   Functions
  private void Start ()
  {
    moneyAll = 0L;
    moneyMine = 0L;
    delegateMoneyAllChange += new DelegateMoneyChange(OnChangeMoneyAll);
    delegateMoneyMineChange += new DelegateMoneyChange(OnChangeMoneyMine);
    CommonTools.SetActive(infoAll, false);
    CommonTools.SetActive(infoMine, false);
    return;
  }
  /// <summary>
  /// When showing the own-bet panel, the total panel is hidden; otherwise the total panel appears
  /// only when the total is above zero.
  /// </summary>
  public void ShowMyMoney (bool show )
  {
    if (infoAll!=null)
    {
      bool showAll ;
      if (!show)
      {
        showAll = moneyAll > 0L;
      }
      else
      {
        showAll = !show;
      }
      CommonTools.SetActive(infoAll.gameObject, showAll);
    }
    if (infoMine!=null)
    {
      CommonTools.SetActive(infoMine.gameObject, show);
    }
  }
  /// <summary>
  /// The own-bet panel is shown whenever the player's stake is above zero.
  /// </summary>
  public void SetMoney (long all, long mine )
  {
    moneyAll = all;
    moneyMine = mine;
    ShowMyMoney((mine > 0L));
    return;
  }
  public void HideMoneyInfo ()
  {
    CommonTools.SetActive(infoAll.gameObject, false);
    CommonTools.SetActive(infoMine.gameObject, false);
  }
  private void OnChangeMoneyAll (long value )
  {
    if (labelMoneyAll!=null)
    {
      labelMoneyAll.text = CommonTools.MoneyFormatKorean(value, 2, false);
    }
    if (labelMoneyAllOnly!=null)
    {
      labelMoneyAllOnly.text = CommonTools.MoneyFormatKorean(value, 2, false);
    }
  }
  /// <summary>
  /// After the text changes, the fitted panel is refreshed so it resizes to the new label.
  /// </summary>
  private void OnChangeMoneyMine (long value )
  {
    if (labelMoneyMine!=null)
    {
      labelMoneyMine.text = CommonTools.MoneyFormatKorean(value, 2, false);
    }
    if (infoMine!=null)
    {
      infoMine.UpdateNow(true);
    }
  }
  private void OnUpdatePlayerBetting (BACCARAT.PLAYERBETTING data )
  {
  }
  #endregion
}
