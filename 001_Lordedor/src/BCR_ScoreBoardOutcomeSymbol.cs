/*
 * Draws one outcome cell: the player, banker or tie object and its score label are shown only for
 * the matching winner, and the pair markers are shown independently.
 */
using UnityEngine;

public class BCR_ScoreBoardOutcomeSymbol : MonoBehaviour {

    [SerializeField] private GameObject player;
    [SerializeField] private UILabel playerScore;
    [SerializeField] private GameObject banker;
    [SerializeField] private UILabel bankerScore;
    [SerializeField] private GameObject tie;
    [SerializeField] private UILabel tieScore;
    [SerializeField] private GameObject playerPair;
    [SerializeField] private GameObject bankerPair;

    public void SetOutcome(BACCARAT.OUTCOMEBACCARAT outcome) {

        CommonTools.SetActive(player, outcome.winner == BACCARAT.OUTCOMEBACCARAT.WINNER.PLAYER);
        CommonTools.SetActive(playerScore, outcome.winner == BACCARAT.OUTCOMEBACCARAT.WINNER.PLAYER);
        // The score text is written to each assigned label whatever the winner; visibility alone
        // decides which label is shown.
        if (playerScore != null) {
            playerScore.text = outcome.score.ToString();
        }
        
        CommonTools.SetActive(banker, outcome.winner == BACCARAT.OUTCOMEBACCARAT.WINNER.BANKER);
        CommonTools.SetActive(bankerScore, outcome.winner == BACCARAT.OUTCOMEBACCARAT.WINNER.BANKER);
        if (bankerScore != null) {
            bankerScore.text = outcome.score.ToString();
        }

        CommonTools.SetActive(tie, outcome.winner == BACCARAT.OUTCOMEBACCARAT.WINNER.TIE);
        CommonTools.SetActive(tieScore, outcome.winner == BACCARAT.OUTCOMEBACCARAT.WINNER.TIE);
        if (tieScore != null) {
            tieScore.text = outcome.score.ToString();
        }

        // Pairs can appear together, and alongside any winner, including a tie.
        CommonTools.SetActive(playerPair    , outcome.isPlayerPair);
        CommonTools.SetActive(bankerPair    , outcome.isBankerPair);
    }
}
