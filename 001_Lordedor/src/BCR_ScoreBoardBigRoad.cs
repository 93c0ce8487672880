/*
 * Big road board. ProcData picks each outcome's cell against a 100x6 table of winners, then a
 * symbol is placed in that cell and the base resizes and scrolls. A tie, or a repeat of the last
 * non-tie winner, continues the current streak downward. A new winner starts in the first column
 * whose top cell is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using BACCARAT;

public class BCR_ScoreBoardBigRoad : BCR_ScoreBoardBase
{
	private const int DisplayRowMax 		= 6;
	private const int DisplayColumnMax 		= 100;
	//--------------------------------------------------------------------------
	private List<OUTCOMEBACCARAT>	outcomes = new List<OUTCOMEBACCARAT>();
	/// <summary>
	/// Holds the winner value for each cell, with -1 meaning empty. Clear resets every cell before
	/// base.Clear resets row and column.
	/// </summary>
	private int[,] 					displayData = new int[DisplayColumnMax, DisplayRowMax];
	//--------------------------------------------------------------------------
	// implement-interface
	//--------------------------------------------------------------------------
	public override void Clear ()
	{
		outcomes.Clear();
		for(int cnt_col=0; cnt_col < DisplayColumnMax; cnt_col++)
		{
			for(int cnt_row=0; cnt_row < DisplayRowMax; cnt_row++)
				displayData[cnt_col, cnt_row] = -1;
		}
		base.Clear();
	}

	public override void Add (OUTCOMEBACCARAT outcome)
	{
		ProcData(outcome);

		GameObject obj = AddSymbol();
		BCR_ScoreBoardOutcomeSymbol script = obj.GetComponent<BCR_ScoreBoardOutcomeSymbol>();
		script.SetOutcome(outcome);

		base.Add(outcome);
	}
	//--------------------------------------------------------------------------
	// func-private
	//--------------------------------------------------------------------------
	private void ProcData(OUTCOMEBACCARAT outcome)
	{
		int prevOutcome = -1;

		// Walks back past ties (winner 2) to find the last deciding winner. If every earlier
		// outcome is a tie, it ends as 2; with no outcomes it stays -1.
		for(int findCount = outcomes.Count - 1; findCount >= 0; findCount --)
		{
			prevOutcome = outcomes[findCount].winner;
			if( prevOutcome != 2 ) // tie
				break;
		}
		//-----------------------------------------------
		if(outcomes.Count > 0 && (outcome.winner == 2 || prevOutcome == 2 || prevOutcome == outcome.winner))
		{
            // The streak turns right instead of moving down when the next row is off the table or
            // occupied, when the cell two rows below already holds this winner, or when the
            // previous column's next row holds it. Ties skip the last two checks.
            if(row+1 >= DisplayRowMax || displayData[column, row+1] >= 0 //다음칸에 존재하는 데이터 있음
               || outcome.winner != 2 && row+2 < DisplayRowMax && displayData[column, row+2] == outcome.winner
               || outcome.winner != 2 && column-1 > 0 && displayData[column-1, row+1] == outcome.winner)
            {
                column ++;
                if(column >= DisplayColumnMax)
                    column = (DisplayColumnMax-1);
                //DisplayColumnMax 넘어가면 기존데이터에 덮어씌워진다. 이경우는 패턴이 맞지 않아서 prefab이 생성될 수 있도록 -1로 처리함.
                if(displayData[column, row] >= 0)
                    column = (DisplayColumnMax-1); //DisplayColumnMax 설정값만큼 나갔다가 돌아왔을때 기존 데이터에 덮어씌워진다. 위와 동일처리
            }
            else row ++;
        }
        else
        {
        	// If no column has an empty top cell, column and row keep their old values.
        	for(int emptyCount = 0; emptyCount < DisplayColumnMax; emptyCount ++)
			{
        		if(displayData[emptyCount, 0] < 0)
        		{
        			column = emptyCount;
                    row = 0;
                    break;
        		}
			}
        }
		//-----------------------------------------------
		outcomes.Add(outcome);
		
		// The cell is recorded after the outcome is appended, so the next call's lookback and
		// occupancy checks see it.
		displayData[column, row] = outcome.winner;
	}
}
