/*
 * Writes the counts of player, banker and tie wins and of both pair kinds into labels each time
 * BaccaratDataPool raises onUpdateScoreBoardStats; the labels keep their inspector text until the
 * first event.
 */
using UnityEngine;
using DrareVo.Common;

public class BCR_ScoreBoardStats : MonoBehaviour {

    [SerializeField] private UILabel numberOfPlayers;
    [SerializeField] private UILabel numberOfBanker;
    [SerializeField] private UILabel numberOfTie;
    [SerializeField] private UILabel numberOfPlayerPair;
    [SerializeField] private UILabel numberOfBankerPair;

    // Use this for initialization
    void Start () {

        // Subscribes in Start, so only events raised after this object starts are shown.
        NmSingletonMono<BaccaratDataPool>.Instance.onUpdateScoreBoardStats += this.OnUpdateStats;
    }

    private void OnUpdateStats(BACCARAT.SCOREBOARDSTATS stats) {

        // Each label is optional; an unassigned one is skipped.
        if (numberOfPlayers != null) {
            numberOfPlayers.text = stats.NumberOfPlayers.ToString();
        }

        if (numberOfBanker != null) {
            numberOfBanker.text = stats.NumberOfBankers.ToString();
        }

        if (numberOfTie != null) {
            numberOfTie.text = stats.NumberOfTies.ToString();
        }

        if (numberOfPlayerPair != null) {
            numberOfPlayerPair.text = stats.NumberOfPlayerPairs.ToString();
        }

        if (numberOfBankerPair != null) {
            numberOfBankerPair.text = stats.NumberOfBankerPairs.ToString();
        }
    }
}
