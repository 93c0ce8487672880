/*
 * Termination popup. Its button runs terminationCallback if one is set, and otherwise quits the
 * application.
 */
using UnityEngine;
using System;

public class PopupTermination : PopupBase<PopupTermination>
{
	public UILabel messageLabel;
	public Action terminationCallback;

	void OnClickTermination()
	{
		if (terminationCallback != null)
		{
            terminationCallback();
        }
		else
        {
            CommonTools.ApplicationQuit();
		}
	}
}
