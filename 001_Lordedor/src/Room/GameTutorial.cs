using System;
using System.Collections.Generic;
using UnityEngine;
using DrareVo.Common;

/// <summary>
/// The table's tutorial messages. Each stage has its own list of step messages and shows at most
/// one of them at a time. Hiding a stage tells the room's GameMain which step was hidden
/// (OnHideGameTutorial), so the room can go on from there.
/// </summary>
public class GameTutorial : NmSingletonMono<GameTutorial>
{
	public enum Stage
	{
		Betting,
		FullPlayers
	}

	public enum SetType
	{
		SHOW,
		HIDE
	}

	/// <summary>
	/// The step messages of one stage, in step order.
	/// </summary>
	[Serializable]
	public class StageMessages
	{
		public Stage stage;
		public GameObject[] steps;
	}

	[SerializeField]
	private StageMessages[] stageMessages = new StageMessages[0];

	/// <summary>
	/// The step last set for each stage, kept while the stage is hidden so SHOW brings it back.
	/// </summary>
	private Dictionary<Stage, int> currentSteps = new Dictionary<Stage, int>();
	private Dictionary<Stage, bool> shownStages = new Dictionary<Stage, bool>();

	/// <summary>
	/// Shows the given step of a stage and hides its other steps. A step the stage has no message
	/// for leaves the whole stage hidden.
	/// </summary>
	public void SetMessage(Stage stage, int step)
	{
		currentSteps[stage] = step;
		shownStages[stage] = ShowStep(stage, step);
	}

	/// <summary>
	/// SHOW shows the stage's last step again (step 0 if none was set). HIDE hides the stage and,
	/// when a step was on screen, reports that step to the room.
	/// </summary>
	public void SetMessage(Stage stage, SetType type)
	{
		int step = 0;
		currentSteps.TryGetValue(stage, out step);

		if (type == SetType.SHOW)
		{
			SetMessage(stage, step);
			return;
		}

		bool wasShown = false;
		shownStages.TryGetValue(stage, out wasShown);

		ShowStep(stage, -1);
		shownStages[stage] = false;

		if (wasShown && GameModule.IsActive && GameModule.GameMain != null)
		{
			GameModule.GameMain.SendMessage("OnHideGameTutorial", step, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Returns whether the step's message is now on screen.
	/// </summary>
	private bool ShowStep(Stage stage, int step)
	{
		bool shown = false;
		for (int i = 0; i < stageMessages.Length; ++i)
		{
			StageMessages messages = stageMessages[i];
			if (messages == null || messages.stage != stage || messages.steps == null)
				continue;

			for (int j = 0; j < messages.steps.Length; ++j)
			{
				CommonTools.SetActive(messages.steps[j], j == step);
				if (j == step && messages.steps[j] != null)
					shown = true;
			}
		}
		return shown;
	}
}
