/*
 * Opens and closes the scoreboard panel by button, by Escape, or automatically when betting starts
 * if the auto-open option is on; auto-opens also schedule a close after autoOpenCloseTime seconds.
 * ScoreBoardOpen is the single place that sets the animator flag, plays sound and sends tracking,
 * and it does so only on a real state change. The auto-open choice persists in PlayerPrefs.
 */
using DrareVo.Common;
using UnityEngine;
using System.Collections;

public class BCR_ScoreBoardContainer : MonoBehaviour {

    private const string autoOpenPrefKey = "Baccarat.scoreboard.autoopen";
    
    [SerializeField] private UICheckbox autoOpenCheckbox;
    [SerializeField] private Animator animator;

    [SerializeField] private AudioClip openSound;
    [SerializeField] private AudioClip closeSound;
    
    [SerializeField] private float autoOpenCloseTime = 7f;

    private bool autoOpen = false;
    private bool isOpen = false;

    // Use this for initialization
    void Start () {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting0"    , this.OnEnterBetting0);
        
        // Any stored nonzero value counts as on; writing it back stores it as 0 or 1.
        autoOpen = (PlayerPrefs.GetInt(autoOpenPrefKey, 0) == 0) ? false : true;
        PlayerPrefs.SetInt(autoOpenPrefKey, autoOpen ? 1 : 0);
        if (autoOpenCheckbox != null) {
            autoOpenCheckbox.isChecked = autoOpen;
        }
    }

    public void OnEnterBetting0(object param) {
        if (autoOpen && !isOpen) {
            ScoreBoardAutoOpen();
        }
    }

    private void ScoreBoardAutoOpen() {
        ScoreBoardOpen(true, true);
    }

    public void OnClickScoreBoardOpenClose() {

        ScoreBoardOpen(!isOpen);

        NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN( isOpen ? "출목표 열기" : "출목표 닫기" );
    }

    public void OnClickScoreBoardClose() {
        ScoreBoardOpen(false);

        NmSingletonMono<UserTracking>.Instance.OneGroupEvent("바카라 게임 출목표 팝업", "닫기 버튼");
    }

    IEnumerator ScoreBoardAutoClose() {

        yield return new WaitForSeconds(autoOpenCloseTime);

        ScoreBoardOpen(false);
    }

    public void ScoreBoardOpen(bool open, bool isAuto = false) {
        
        // Coroutines are stopped and started by name, so any pending auto-close is replaced rather
        // than stacked.
        StopCoroutine("ScoreBoardAutoClose");
        if (isAuto) {
            StartCoroutine("ScoreBoardAutoClose");
        }
        
        
        if (open && !isOpen) {
            
            if (animator != null)
                animator.SetBool("isOpen", true);

            SoundSystem.Instance.PlaySound(openSound);

            NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("바카라 게임 출목표 팝업");
        }
        else if (!open && isOpen) {

            if (animator != null)
                animator.SetBool("isOpen", false);

            SoundSystem.Instance.PlaySound(closeSound);

            NmSingletonMono<UserTracking>.Instance.EndGroupEvent("바카라 게임 출목표 팝업", false);
        }

        // Set even when nothing changed, so the flag follows the last request.
        isOpen = open;        
    }   
    
    
    public void OnClickAuto() {

        // Turning the option on also starts the close timer, so an open board closes after the
        // delay.
        autoOpen = autoOpenCheckbox.isChecked;
        PlayerPrefs.SetInt(autoOpenPrefKey, autoOpen ? 1 : 0);

        StopCoroutine("ScoreBoardAutoClose");
        if (autoOpen) {
            StartCoroutine("ScoreBoardAutoClose");
        }

        NmSingletonMono<UserTracking>.Instance.OneGroupEvent( "바카라 게임 출목표 팝업", autoOpen ? "자동열기 체크" : "자둉열기 비체크");
    }

    /// <summary>
    /// Returns true when Escape was used to close the board, and false to let it pass on.
    /// </summary>
    public bool OnKeyUpEscape() {

        if (isOpen) {
            ScoreBoardOpen(false);
            return true;
        }

        return false;
    }
}
