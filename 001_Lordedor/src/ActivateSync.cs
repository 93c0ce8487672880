/*
 * Mirrors this component's enabled state onto other GameObjects: when it becomes enabled, each
 * non-null entry of syncList is activated and each non-null entry of syncInverseList is
 * deactivated, and when it becomes disabled both lists are switched the opposite way. The onEnable
 * and onDisable flags turn either direction off on its own, and null arrays and null entries are
 * skipped.
 */
using UnityEngine;

/// <summary>
/// Enable('SetActive') other gameobject using SetActive.
/// </summary>
public class ActivateSync : MonoBehaviour
{
	[SerializeField]
	private GameObject[] syncList;

	[SerializeField]
	private GameObject[] syncInverseList;

	[SerializeField]
	private bool onEnable = true;

	[SerializeField]
	private bool onDisable = true;

	private void OnEnable()
	{
		if (!this.onEnable)
		{
			return;
		}

		if (this.syncList != null)
		{
			for (int index = 0; index < this.syncList.Length; ++index)
			{
				if (this.syncList[index] != null)
				{
					this.syncList[index].SetActive(true);
				}
			}
		}

		if (this.syncInverseList != null)
		{
			for (int index = 0; index < this.syncInverseList.Length; ++index)
			{
				if (this.syncInverseList[index] != null)
				{
					this.syncInverseList[index].SetActive(false);
				}
			}
		}
	}

	private void OnDisable()
	{
		if (!this.onDisable)
		{
			return;
		}

		if (this.syncList != null)
		{
			for (int index = 0; index < this.syncList.Length; ++index)
			{
				if (this.syncList[index] != null)
				{
					this.syncList[index].SetActive(false);
				}
			}
		}

		if (this.syncInverseList != null)
		{
			for (int index = 0; index < this.syncInverseList.Length; ++index)
			{
				if (this.syncInverseList[index] != null)
				{
					this.syncInverseList[index].SetActive(true);
				}
			}
		}
	}
}
