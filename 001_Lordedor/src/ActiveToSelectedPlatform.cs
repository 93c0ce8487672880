/*
 * Shows or hides targetObj depending on whether the client platform from DataPool.ClientInfo
 * appears in a comma-separated list. The list works as an allow list (platform), or as a deny list
 * (exceptPlatform) when useExceptPlatform is set. The check runs once from Awake and again on any
 * later frame where updateNow has been set to true.
 */
using DrareVo.Common;
using UnityEngine;

public class ActiveToSelectedPlatform : MonoBehaviour
{
	[SerializeField]
	private bool updateNow;

	[SerializeField]
	private bool useExceptPlatform;

	[SerializeField]
	private GameObject targetObj;

	[SerializeField]
	private string platform = string.Empty;

	[SerializeField]
	private string exceptPlatform = string.Empty;

	private void Awake()
	{
		this.updateNow = true;
		this.Update();
	}

	private void Update()
	{
		if (this.updateNow == true)
		{
			this.updateNow = false;

			this.UpdateActive();
		}
	}

	private void UpdateActive()
	{
		if (this.useExceptPlatform == false)
		{
			if (string.IsNullOrEmpty(this.platform) == true)
			{
				// An empty list returns without touching targetObj, so its current active state
				// stays as it was.
				return;
			}

			string[] separator = new string[] { "," };
			string[] array = this.platform.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
			bool isEquals = false;

			for (int i = 0; i < array.Length; i++)
			{
				// Entries are upper-cased but not trimmed, so "ios,android" gives "IOS" and
				// "ANDROID", while "ios, android" keeps a leading space on the second entry and it
				// cannot match.
				if (array[i].ToUpper() == NmSingleton<DataPool.ClientInfo>.Instance.Platform)
				{
					isEquals = true;
					break;
				}
			}

			this.targetObj.SetActive(isEquals);
		}
		else
		{
			if (string.IsNullOrEmpty(this.exceptPlatform) == true)
			{
				return;
			}

			string[] separator = new string[] { "," };
			string[] array = this.exceptPlatform.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
			bool isEquals = true;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].ToUpper() == NmSingleton<DataPool.ClientInfo>.Instance.Platform)
				{
					isEquals = false;
					break;
				}
			}

			this.targetObj.SetActive(isEquals);
		}
	}
}
