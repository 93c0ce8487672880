/*
 * Shows the Match or NoMatch object for one road entry; any other pattern value, such as Ready,
 * hides both.
 */
using UnityEngine;

public class BCR_ScoreBoardPatternSymbol : MonoBehaviour {

    [SerializeField] private GameObject match;
    [SerializeField] private GameObject noMatch;

	public void SetPatternMatch(BCR_SCOREBOARD_PATTERN patternMatch) {
        CommonTools.SetActive(match, patternMatch == BCR_SCOREBOARD_PATTERN.Match);
        CommonTools.SetActive(noMatch, patternMatch == BCR_SCOREBOARD_PATTERN.NoMatch);
	}
}
