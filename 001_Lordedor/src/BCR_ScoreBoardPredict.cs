/*
 * Shows the next-hand hint for each side: for a hypothetical player win and a hypothetical banker
 * win, it asks each of the three derived roads what symbol would be added and lights the matching
 * sprite. Predict only reads the boards, so this can rerun whenever the OnUpdatePredict callback
 * fires, and it also runs once at Start. When all three roads are still Ready for a side, that
 * side's inactive object is shown instead.
 */
using UnityEngine;
using System;

public class BCR_ScoreBoardPredict : MonoBehaviour {
    
    [Serializable]
    private class PredictSymbol {
        public GameObject inactive;
        public UISprite bigEyeBoyMatch;
        public UISprite bigEyeBoyNoMatch;
        public UISprite smallRoadMatch;
        public UISprite smallRoadNoMatch;
        public UISprite cockroachPigMatch;
        public UISprite cockroachPigNoMatch;
    }

    [SerializeField] private BCR_ScoreBoardChina bigEyeBoy;
    [SerializeField] private BCR_ScoreBoardChina smallRoad;
    [SerializeField] private BCR_ScoreBoardChina cockroachPig;

    [SerializeField] private PredictSymbol player   = new PredictSymbol();
    [SerializeField] private PredictSymbol banker   = new PredictSymbol();

    // Use this for initialization
    void Start () {

        // Registered before the first call, so later updates arrive through the callback while the
        // initial state is drawn immediately.
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnUpdatePredict", this.OnUpdatePredict);

        OnUpdatePredict();
    }

    private void OnUpdatePredict(object param = null) {

        BCR_SCOREBOARD_PATTERN playerbigEyeBoy = bigEyeBoy.Predict(BACCARAT.OUTCOMEBACCARAT.WINNER.PLAYER);
        // Alpha 1 shows a sprite and 0 hides it; for Ready both sprites stay hidden.
        player.bigEyeBoyMatch.alpha = playerbigEyeBoy == BCR_SCOREBOARD_PATTERN.Match ? 1 : 0;
        player.bigEyeBoyNoMatch.alpha = playerbigEyeBoy == BCR_SCOREBOARD_PATTERN.NoMatch ? 1 : 0;
        
        BCR_SCOREBOARD_PATTERN playerSmallRoad = smallRoad.Predict(BACCARAT.OUTCOMEBACCARAT.WINNER.PLAYER);
        player.smallRoadMatch.alpha = playerSmallRoad == BCR_SCOREBOARD_PATTERN.Match ? 1 : 0;
        player.smallRoadNoMatch.alpha = playerSmallRoad == BCR_SCOREBOARD_PATTERN.NoMatch ? 1 : 0;

        BCR_SCOREBOARD_PATTERN playerCockroachPig = cockroachPig.Predict(BACCARAT.OUTCOMEBACCARAT.WINNER.PLAYER);
        player.cockroachPigMatch.alpha = playerCockroachPig == BCR_SCOREBOARD_PATTERN.Match ? 1 : 0;
        player.cockroachPigNoMatch.alpha = playerCockroachPig == BCR_SCOREBOARD_PATTERN.NoMatch ? 1 : 0;

        // Shown only when no road has a prediction for this side; a single non-Ready road is
        // enough to hide it.
        CommonTools.SetActive(player.inactive, 
            playerbigEyeBoy == BCR_SCOREBOARD_PATTERN.Ready &&
            playerSmallRoad == BCR_SCOREBOARD_PATTERN.Ready &&
            playerCockroachPig == BCR_SCOREBOARD_PATTERN.Ready);

        BCR_SCOREBOARD_PATTERN bankerbigEyeBoy = bigEyeBoy.Predict(BACCARAT.OUTCOMEBACCARAT.WINNER.BANKER);
        banker.bigEyeBoyMatch.alpha = bankerbigEyeBoy == BCR_SCOREBOARD_PATTERN.Match ? 1 : 0;
        banker.bigEyeBoyNoMatch.alpha = bankerbigEyeBoy == BCR_SCOREBOARD_PATTERN.NoMatch ? 1 : 0;

        BCR_SCOREBOARD_PATTERN bankerSmallRoad = smallRoad.Predict(BACCARAT.OUTCOMEBACCARAT.WINNER.BANKER);
        banker.smallRoadMatch.alpha = bankerSmallRoad == BCR_SCOREBOARD_PATTERN.Match ? 1 : 0;
        banker.smallRoadNoMatch.alpha = bankerSmallRoad == BCR_SCOREBOARD_PATTERN.NoMatch ? 1 : 0;

        BCR_SCOREBOARD_PATTERN bankerCockroachPig = cockroachPig.Predict(BACCARAT.OUTCOMEBACCARAT.WINNER.BANKER);
        banker.cockroachPigMatch.alpha = bankerCockroachPig == BCR_SCOREBOARD_PATTERN.Match ? 1 : 0;
        banker.cockroachPigNoMatch.alpha = bankerCockroachPig == BCR_SCOREBOARD_PATTERN.NoMatch ? 1 : 0;

        // The banker side repeats the same steps with a hypothetical banker win.
        CommonTools.SetActive(banker.inactive, 
            bankerbigEyeBoy == BCR_SCOREBOARD_PATTERN.Ready &&
            bankerSmallRoad == BCR_SCOREBOARD_PATTERN.Ready &&
            bankerCockroachPig == BCR_SCOREBOARD_PATTERN.Ready);
    }
}
