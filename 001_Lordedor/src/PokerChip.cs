/*
 * Holds a chip's denomination and an integer money value for inspector editing.
 */
using UnityEngine;

[System.Serializable]
public class PokerChip : MonoBehaviour {
	[SerializeField]
	public PokerChipsCommon.CHIPMONEY chipMoney;

	public int money;
	
}
