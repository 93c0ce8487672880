/*
 * Shows one of two mini scoreboards, big road or bead plate, and remembers the choice in
 * PlayerPrefs as 0 or 1; any stored value other than 0 picks the bead plate.
 */
using UnityEngine;

public class BCR_ScoreBoardMini : MonoBehaviour {

    private const string scoreboardKindPrefKey = "Baccarat.scoreboard.mini";

    [SerializeField] private GameObject bigRoad;
    [SerializeField] private GameObject beadPlate;

    [SerializeField] private UIButton showBigRoadButton;
    [SerializeField] private UIButton showBeadPlateButton;

    private GameObject current;

    // Use this for initialization
    void Start () {

        int kind = PlayerPrefs.GetInt(scoreboardKindPrefKey, 0);

        GameObject target = (kind == 0) ? bigRoad : beadPlate;
        ChangeBoard(target);
    }
    
    void OnClickShowBigRoad() {
        ChangeBoard(bigRoad);
        DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("원매로 보기 버튼");
    }

    void OnClickShowBeadPlate() {
        ChangeBoard(beadPlate);
        DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("육매로 보기 버튼");
    }

    /// <summary>
    /// Activates only the chosen board, disables the button for the board already shown, and saves
    /// the choice; any board other than bigRoad saves as 1.
    /// </summary>
    private void ChangeBoard(GameObject board) {

        current = board;

        CommonTools.SetActive(bigRoad   , current == bigRoad);
        CommonTools.SetActive(beadPlate , current == beadPlate);

        CommonTools.SetButtonEnable(showBigRoadButton   , current != bigRoad);
        CommonTools.SetButtonEnable(showBeadPlateButton , current != beadPlate);

        PlayerPrefs.SetInt(scoreboardKindPrefKey, current == bigRoad ? 0 : 1);
    }
}
