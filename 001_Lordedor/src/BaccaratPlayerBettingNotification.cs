/*
 * Shows one marker sprite for each baccarat bet area (player, player pair, tie, banker, banker
 * pair), visible only while that area's amount is positive. After each change it flags the
 * UITablePositioned layout to reposition, so the visible markers line up again. Awake passes all
 * zeros, which hides every marker.
 */
using UnityEngine;

// 각 영역에 배팅된 금액을 표현한다.
public class BaccaratPlayerBettingNotification : MonoBehaviour {

    [SerializeField]
	private UISprite player;
    [SerializeField]
	private UISprite playerpair;
	[SerializeField]
	private UISprite tie;
	[SerializeField]
	private UISprite banker;
	[SerializeField]
	private UISprite bankerpair;

	private UITablePositioned table;
	public BACCARAT.BETAMOUNT betting = new BACCARAT.BETAMOUNT();

	void Awake() {
		table = GetComponent< UITablePositioned >();
		UpdateBettingNtf( 0 , 0 , 0 , 0 , 0 );
	}

	public void UpdateBettingNtf( BACCARAT.BETAMOUNT _betting ) {
		// Keeps the received amounts in the public betting field, then applies the same
		// greater-than-zero visibility rule as the long overload.
		betting = _betting;

		UpdateBettingNtf( betting.Player , betting.PlayerPair , betting.Tie , betting.Banker , betting.BankerPair );
	}

	public void UpdateBettingNtf( long _player , long _playerpair , long _tie , long _banker , long _bankerpair ) {
		CommonTools.SetActive( player.gameObject , _player > 0 );
		CommonTools.SetActive( playerpair.gameObject , _playerpair > 0 );
		CommonTools.SetActive( tie.gameObject , _tie > 0 );
		CommonTools.SetActive( banker.gameObject , _banker > 0 );
		CommonTools.SetActive( bankerpair.gameObject , _bankerpair > 0 );

		if ( table != null ) {
			// Flags the table to re-lay out, so hidden markers leave no gaps.
			table.repositionNow = true;
		}
	}

	public void SetTie( bool data ) {
		// Switches the tie marker directly, without changing the stored betting amounts.
		CommonTools.SetActive( tie.gameObject , data );
	}
}
