/*
 * Bead plate board: fills each column top to bottom with one symbol per outcome, moves to the next
 * column after displayRowMax entries, then lets the base resize and scroll.
 */
using UnityEngine;
using BACCARAT;

public class BCR_ScoreBoardBeadPlate : BCR_ScoreBoardBase
{
	[SerializeField] protected int				displayRowMax 	= 6;

	#region implement-interface
	//-------------------------------------------------------------------
	// BCR_ScoreBoardBase
	//-------------------------------------------------------------------
	public override void Add (OUTCOMEBACCARAT outcome)
	{
		// row is the next free slot. After rows 0–5 are filled it is 6, so the seventh entry
		// starts row 0 of the next column.
		if(row > displayRowMax - 1)
		{
            row = 0;
			column ++;
		}
		GameObject obj = AddSymbol();
		row ++;
		
		BCR_ScoreBoardOutcomeSymbol script = obj.GetComponent<BCR_ScoreBoardOutcomeSymbol>();
		script.SetOutcome(outcome);
		//-------------------------------------------------------------------
		base.Add(outcome);
	}
	#endregion implement-interface
}
