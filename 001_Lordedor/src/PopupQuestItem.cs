/*
 * Shows one row of the mission list. SetData fills its labels, icons, reward text and progress
 * bar, and SetState chooses which display set is visible. A reward click is sent by message to
 * eventReceiver, together with the mission serial saved by SetData.
 */
using UnityEngine;

public class PopupQuestItem : PopupItemBasePMCR
{
    /// <summary>
    /// The three states match the complete_yn and reward_yn combinations that PopupMissionList
    /// reads.
    /// </summary>
    public enum QuestItemState
    {
        ON_PROGRESS,
        READY_FOR_REWARD,
        COMPLETED,
    }


    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel titleGray;
    [SerializeField]
    private UILabel count;
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UISprite iconGray;
    [SerializeField]
    private UILabel rewardLabel;
    [SerializeField]
    private UILabel rewardGrayLabel;
    [SerializeField]
    private GameObject getRewardButton;
    [SerializeField]
    private GameObject normalSet;
    [SerializeField]
    private GameObject completedSet;
    [SerializeField]
    private UISlider progressBar;

    /// <summary>
    /// Holds the mission serial from the last SetData call; it is the value sent when the reward
    /// button is clicked.
    /// </summary>
    private long srlValue;


    //
    // Public Functions
    //

    public void SetData(long _srlValue, long _game_mode, string _title, string _count, string _iconSpriteName, string _iconGraySpriteName, long _reward, float _progressValue)
    {
        srlValue = _srlValue;
        title.text = CommonTools.TitleWithGameMode(_game_mode, _title); // 어쩔 수 없이 여기서.
        // The gray title and reward labels copy the normal ones, so both sets show the same text
        // whichever one SetState shows.
        titleGray.text = title.text;
        count.text = _count;
        icon.spriteName = _iconSpriteName;
        // MakePixelPerfect resizes the sprite to the newly assigned sprite's size, so it follows
        // each spriteName change.
        icon.MakePixelPerfect();
        iconGray.spriteName = _iconGraySpriteName;
        iconGray.MakePixelPerfect();
        rewardLabel.text = CommonTools.MoneyFormatPMCR(_reward, false, true);
        rewardGrayLabel.text = CommonTools.MoneyFormatPMCR(_reward, false, true);
        // Expects a value in 0..1; PopupMissionList passes the user count divided by the required
        // count.
        progressBar.sliderValue = _progressValue;
    }

    public void SetState(QuestItemState _state)
    {
        // ON_PROGRESS and READY_FOR_REWARD differ only in the reward button; COMPLETED hides
        // normalSet and shows completedSet.
        switch(_state)
        {
            case QuestItemState.ON_PROGRESS:
                getRewardButton.SetActive(false);
                normalSet.SetActive(true);
                completedSet.SetActive(false);
                break;
            case QuestItemState.READY_FOR_REWARD:
                getRewardButton.SetActive(true);
                normalSet.SetActive(true);
                completedSet.SetActive(false);
                break;
            case QuestItemState.COMPLETED:
                getRewardButton.SetActive(false);
                normalSet.SetActive(false);
                completedSet.SetActive(true);
                break;
        }
    }
    
    
    //
    // Private Functions
    //

    private void OnClickGetReward()
    {
        // SendMessage calls OnRequestGetReward on each component of eventReceiver that has the
        // method, such as PopupMissionList's private handler.
        eventReceiver.SendMessage("OnRequestGetReward", srlValue);
    }
}
