/*
 * Shows a stepped lobby tutorial once per user. Show stores the hide callback and exits through
 * Hide if the user's pref is "false"; otherwise it requests play info. A positive baccarat play
 * count marks the tutorial as seen, activates it and shows the first step. Each further step click
 * hides all steps and activates the next one until Hide runs.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LobbyTutorial : MonoBehaviour
{
	#region SerializeField
	[SerializeField]
	private GameObject tutorial;
	[SerializeField]
	private GameObject[] stepArr;
	#endregion // SerializeField
	private System.Action onHide = null;
	private int currentStep = 0;
	#region public funtion
	private void OnClickNextStep()
	{
		// Clicks show stepArr[0] through stepArr[4]; the next click hides the tutorial.
		if(currentStep >= 5)
		{
			Hide();
		}
		else
		{
			HideAllStep();
			CommonTools.SetActive(stepArr[currentStep], true);
			currentStep++;
		}
	}
	private void HideAllStep()
	{
		for(int i=0; i< stepArr.Length; ++i)
		{
			if(stepArr[i] != null)
			{
				CommonTools.SetActive(stepArr[i], false);
			}
		}
	}
	private void Hide()
	{
		if(onHide != null)
		{
			onHide();
			// Cleared after the call so the callback runs only once.
			onHide = null;
		}

		CommonTools.SetActive(tutorial, false);
	}

	
	public void Show(System.Action callOnHide)
    {
		onHide = callOnHide;

        if(PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN("ShowLobbyTutorialBaccarat")))
        {
            if(PlayerPrefs.GetString(CommonTools.GetStringConcatUSN("ShowLobbyTutorialBaccarat")) == "false")
            {
                Hide();
                return;
            }
        }

		KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/play_info", OnGetPlayRecord);
	}
	#endregion // public funtion

	#region event function
	void OnGetPlayRecord(object message, object jsonData)
	{
		Dictionary<string, object> data = message as Dictionary<string, object>;
        Dictionary<string, object> playInfoBaccarat = data["play_info_bacara"] as Dictionary<string, object>;
		long playCount = (long)playInfoBaccarat["total_play_cnt"];
        if(playCount > 0)
        {
            // Saved before display so the tutorial is skipped on later calls to Show.
            PlayerPrefs.SetString(CommonTools.GetStringConcatUSN("ShowLobbyTutorialBaccarat"), "false");
            CommonTools.SetActive(tutorial, true);
            OnClickNextStep();
        }
        else
        {
            Hide();
        }
	}
	#endregion // event function
}
