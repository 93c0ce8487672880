/*
 * Controls one card slot of a baccarat hand: a face (card), a back, a moving card for the
 * deal-from-shoe animation, and a cut-card animation. Init puts the slot face down with no card,
 * and SetCard assigns the card value. The Play methods start coroutines through JOB.Manager and
 * return durations right away, so callers can schedule the next step. The Stop methods cancel
 * those coroutines and snap the visuals to their end state. ShowUpNumber and ShowNumberBG forward
 * to listeners attached from outside.
 */
using UnityEngine;
using System.Collections;
using System;


public partial class BaccaratPlayerHandUI : MonoBehaviour {
    [SerializeField]
    private BaccaratCards               card;
    [SerializeField]
    private BaccaratCards               back;
    [SerializeField]
    private GameObject                  movingCardFromShoe;
    [SerializeField]
    private Animation                   ani;
    [SerializeField]
    private AnimationClip               aniClip;
    [SerializeField]
    private AudioClip                   cardFlipSound;
    [SerializeField]
    private Animation                   cutCardAni;

    /// <summary>
    /// The listener receives the slot position from SetIndex and a flag for whether to show with an
    /// effect: true from ShowUpNumber, false from ShowUpNumberNoEffet.
    /// </summary>
    public Action< int , bool >         onShowUpNumber;
    public Action                       onShowNumberBG;

    /// <summary>
    /// index is the slot position; CardIndex below holds the card value from SetCard, where -1
    /// means no card.
    /// </summary>
    int             index               = -1;
    UISprite        cardSprite          = null;
    /// <summary>
    /// Holds the face sprite's colour from Awake. Init restores it, and SetCard applies it to both
    /// face and back.
    /// </summary>
    Color           cardColor           = Color.white;

    /// <summary>
    /// These handles are kept so the Stop methods can cancel the running jobs through StopJob(ref
    /// ...).
    /// </summary>
    public Coroutine playAnimationFromShoeCoroutine;
    public Coroutine playCutCardAnimation;

    int CardIndex                       = -1;

    void Awake() {
        if (null != card) {
            cardSprite = card.GetComponent<UISprite>();
            cardColor = cardSprite.color;
        }
    }

    public void SetIndex( int index ) {
        this.index = index;
    }

    public void Init() {
        // Reset calls SetCard(-1), which clears CardIndex to -1 before the slot is shown face down
        // again.
        Reset();
        
        if (cardSprite != null ) {
            cardSprite.color = cardColor;
        }

        CommonTools.SetActive(back.gameObject, true);
        CommonTools.SetActive(card.gameObject, false);
       
        CommonTools.SetActive( movingCardFromShoe , false );
        CommonTools.SetActive( cutCardAni , false );

        // The back sits at z -1 and the face at zero, and both rotations are zeroed so no pose
        // from an earlier flip remains.
        back.transform.localPosition    = new Vector3( 0f , 0f , -1f );
        card.transform.localPosition    = Vector3.zero;
        back.transform.localRotation    = Quaternion.Euler( 0f , 0f , 0f );
        card.transform.localRotation    = Quaternion.Euler( 0f , 0f , 0f );        
	}

    /// <summary>
    /// 카드 색상과 인덱스를 설정한다.
    /// </summary>
    /// <param name="cardIndex"></param>
    [ExecuteInEditMode]
    public void SetCard(int cardIndex) {
        // With no face assigned, nothing changes, not even CardIndex.
        if ( card == null ) {
            return;
        }

        // Card Set 반영
        card.SetCardColor( cardColor );
        back.SetCardColor( cardColor );

		CardIndex = cardIndex;
        card.SetIndex( cardIndex );
    }

    /// <summary>
    /// 카드 바닥을 위로 보여줄 것인가...
    /// </summary>
    /// <param name="showFront"></param>
    public void ShowFrontCard(bool showFront) {
        CommonTools.SetActive(card.gameObject, showFront);
        CommonTools.SetActive(back.gameObject, !showFront);
    }

	public int GetCardIndex() {
		return CardIndex;
    }

    public IEnumerator CardFlipAnimation( float delay = 0f ) {

        if ( delay > 0 ) {
			yield return JOB.Manager.Instance.WaitForSeconds( delay );
        }

        // Before the flip plays, the back is shown, the face hidden and the moving card hidden.
        CommonTools.SetActive(back.gameObject, true);
        CommonTools.SetActive(card.gameObject, false);
        CommonTools.SetActive(movingCardFromShoe, false);
        PlayAnimation();
	}

    public float PlayAnimationFromShoeWithDelay(float sec) {
        // Returns the duration immediately while the deal runs in the background. The duration
        // does not include sec.
        playAnimationFromShoeCoroutine = JOB.Manager.Instance.StartJob(PlayAnimationFromShoe(sec));
        return GetAnimationTime();
    }

    public IEnumerator PlayAnimationFromShoe( float delay = 0f ) {

        if ( delay > 0 ) {
			yield return JOB.Manager.Instance.WaitForSeconds( delay );
        }

        CommonTools.SetActive(movingCardFromShoe, true);
        if (movingCardFromShoe != null) {
            Animation ani = movingCardFromShoe.GetComponent<Animation>();
            // Stop then Play restarts the deal from its first frame. The deal sound plays only
            // when the moving card has a clip.
            if (ani != null && ani.GetClipCount() > 0) {
                ani.Stop();
                ani.Play();
                JOB.Manager.Instance.StartJob(ani);
				SoundSystem.Instance.PlaySound( BaccaratSound.CardDeal , 0, false , false , 1f );
            }
        }
    }

    public void StopAnimationFromShoe() {
        // Cancelling also covers a deal still waiting out its delay. Playing and jumping to the
        // last state leaves the card at its landed pose.
        JOB.Manager.Instance.StopJob(ref playAnimationFromShoeCoroutine);
        CommonTools.SetActive(movingCardFromShoe, true);

        if (movingCardFromShoe != null) {
            Animation ani = movingCardFromShoe.GetComponent<Animation>();
            if (ani != null && ani.GetClipCount() > 0) {
                ani.Play();
                CommonTools.ShowAnimationLastState(ani);
            }
        }
    }

    /// <summary>
    /// Returns only the clip length, not the delay. For example, with delayTime 0.5 and a 1.2 s
    /// clip it returns 1.2, and the animation ends 1.7 s after the call.
    /// </summary>
    public float PlayCutCardAnimation(float delayTime) {
        playCutCardAnimation = JOB.Manager.Instance.StartJob( _PlayCutCardAnimation(delayTime) );
        return GetCutCardAnimationTime();
    }

    IEnumerator _PlayCutCardAnimation(float delayTime) {
        if (delayTime > 0) {
            yield return JOB.Manager.Instance.WaitForSeconds( delayTime );
        }
        CommonTools.PlayAnimation( cutCardAni );
		SoundSystem.Instance.PlaySound( BaccaratSound.CardDeal , 0, false , false , 1f );
    }

    public void StopCutCardAnimation() {
        JOB.Manager.Instance.StopJob(ref playCutCardAnimation);
        if (cutCardAni != null) {
            cutCardAni.Stop();
        }
        // Hides the cut-card object once it has stopped.
        CommonTools.SetActive(cutCardAni, false);
    }

    public float GetCutCardAnimationTime() {
        float totalAnimationTime = 0f;
        if (cutCardAni != null) {
            // Uses the Animation's default clip; the result is 0 when no cut-card Animation is
            // assigned.
            totalAnimationTime = cutCardAni.clip.length;
        }

        return totalAnimationTime;
    }

    public void PlayAnimation() {
        if ( card == null ) {
            return;
        }

        // The flip uses the Animation on this slot's own GameObject, not the moving card's. The
        // method returns quietly when there is no face, no Animation or no clips.
        Animation ani = base.gameObject.GetComponent< Animation >();
        if ( ani == null ) {
            return;
        }

		int clipCount = ani.GetClipCount();
		if ( clipCount > 0 )
		{
            ani.Play();
            JOB.Manager.Instance.StartJob( ani );
            if ( cardFlipSound != null ) {
                SoundSystem.Instance.PlaySound( cardFlipSound , 0f , false , false , 1f );
            }
		}
    }

    public void ShowAnimationLastState() {
        if ( GetComponent<Animation>() == null ) {
            return;
        }

        // Shows the finished flip at once: hides the moving card, then plays the flip and jumps to
        // its final state.
        CommonTools.SetActive( movingCardFromShoe , false );
        CommonTools.PlayAnimation( GetComponent< Animation >() );
        CommonTools.ShowAnimationLastState( GetComponent< Animation >() );
    }

    public void ShowUpNumber() {
        if ( onShowUpNumber != null ) {
            onShowUpNumber( index , true );
        }
    }

    public void ShowUpNumberNoEffet() {
        if ( onShowUpNumber != null ) {
            onShowUpNumber( index , false );
        }
    }

    public void ShowNumberBG() {
        if ( onShowNumberBG != null ) {
            onShowNumberBG();
        }
    }

    public bool IsBack() {
        // Asks the face card's BaccaratCards whether it is showing its back.
        return card.IsBack();
    }

    public void Reset() {
        SetCard( -1 );
    }
}
