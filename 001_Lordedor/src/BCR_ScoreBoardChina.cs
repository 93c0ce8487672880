/*
 * Turns non-tie baccarat winners into one derived road. Add stores each winner in a column grid,
 * compares it with the column compareColumn steps back, and draws Match or NoMatch as a pattern
 * symbol laid out on a six-row display grid. Predict runs the same placement and comparison for a
 * guessed winner without storing it. Both grids treat -1 as empty but start as zeros, so Clear has
 * to run before the first Add.
 */
using UnityEngine;

public class BCR_ScoreBoardChina : BCR_ScoreBoardBase {

    private const int DataRowMax = 100; // 세로 최대 갯수
    private const int DataColumnMax = 100; // 가로 최대 갯수

    private const int DisplayRowMax = 6; // 세로 보여지는 최대 갯수
    private const int DisplayColumnMax = 100; // 가로 보여지는 최대 갯수
    private int dataRow = 0; // 세로로 몇번째 추가되었는가.
    private int dataColumn = 0; // 가로로 몇번째 추가되었는가.
    private int dataCount = 0;
    private int displayDataCount = 0;

    [SerializeField] private int compareColumn = 1;
    /// <summary>
    /// Indexed [column,row]; a column repeats one winner down its rows.
    /// </summary>
    private int[,] data = new int[DataColumnMax, DataRowMax];
    private int[,] displayData = new int[DataColumnMax, DisplayRowMax];
    
    public override void Clear() {
        
        dataRow = 0;
        dataColumn = 0;
        dataCount = 0;
        for (int i = 0 ; i < DataColumnMax ; ++i) {
            for (int j = 0 ; j < DataRowMax ; ++j) {
                data[i,j] = -1;
            }
        }

        displayDataCount = 0;
        for (int i = 0 ; i < DataColumnMax ; ++i) {
            for (int j = 0 ; j < DisplayRowMax ; ++j) {
                displayData[i,j] = -1;
            }
        }
        
        base.Clear();
    }

    public override void Add(BACCARAT.OUTCOMEBACCARAT outcome) {
        
        int localColumn;
        int localRow = 0;
        if (ProcData(outcome.winner, out localColumn, out localRow) == false) {
            return;
        }

        dataColumn = localColumn;
        dataRow = localRow;
        data[localColumn,localRow] = outcome.winner;
        dataCount++;

        // 패턴매치 시도
        BCR_SCOREBOARD_PATTERN patternMatch = PatternMatch(localColumn, localRow);

        // Ready means there are not enough columns to compare yet, so no symbol is drawn and
        // base.Add is skipped as well.
        if (patternMatch == BCR_SCOREBOARD_PATTERN.Ready) {
            return;
        }

        ProcDisplayData(patternMatch);

        GameObject go = AddSymbol();

        BCR_ScoreBoardPatternSymbol goPatternSymbol = go.GetComponent<BCR_ScoreBoardPatternSymbol>();
        goPatternSymbol.SetPatternMatch(patternMatch);
        
        base.Add(outcome);
    }

    /// <summary>
    /// Finds where winner would go without storing it: the same winner as the last cell goes one
    /// row down, and a different one starts the next column at row 0. Example: B at (2,1), then B
    /// gives (2,2), then P gives (3,0).
    /// </summary>
    private bool ProcData(int winner, out int localColumn, out int localRow) {
        localColumn = dataColumn;
        localRow = dataRow;

        if (winner == BACCARAT.OUTCOMEBACCARAT.WINNER.TIE) {
            return false;
        }

        if (dataCount == 0) {
            return true;
        }

        if (data[localColumn, localRow] == winner) {
            
            localRow += 1;
            if (localRow >= DataRowMax) {
                localRow = DataRowMax - 1;
            }
        }
        else {

            localRow = 0;
            localColumn += 1;
            if (localColumn >= DataColumnMax) {
                localColumn = DataColumnMax - 1;
            }
        }

        return true;
    }

    private BCR_SCOREBOARD_PATTERN PatternMatch(int localColumn, int localRow) {

        // Stays Ready until a compared column exists, so the first results come at
        // (compareColumn,1) or (compareColumn+1,0).
        if (localColumn < compareColumn || (localColumn == compareColumn && localRow == 0)) {
            return BCR_SCOREBOARD_PATTERN.Ready;
        }

        bool isMatch = false;
        // Mid-column: Match when the compared column's cells at this row and the row above agree.
        // With compareColumn 1 at (3,2), a two-cell column 2 has row 2 empty and row 1 filled, so
        // the result is NoMatch.
        if (localRow > 0) {

            int data0 = data[localColumn - compareColumn, localRow];
            int data1 = data[localColumn - compareColumn    , localRow - 1];

            isMatch = data0 == data1;
        }
        else {
            // New column: Match when the two columns to its left, spaced compareColumn apart, have
            // equal lengths. For example, compareColumn 2 at (4,0) compares columns 3 and 1.
            int rowCount0 = 0;
            int rowCount1 = 0;

            for (int i = 0 ; i < DataRowMax ; ++i) {
                
                if (data[localColumn -1, i] < 0) {
                    break;
                }

                rowCount0 ++;
            }

            for (int i = 0 ; i < DataRowMax ; ++i) {
                if (data[localColumn - compareColumn -1, i] < 0) {
                    break;
                }

                rowCount1 ++;
            }

            isMatch = (rowCount0 == rowCount1);
        }

        return isMatch ? BCR_SCOREBOARD_PATTERN.Match : BCR_SCOREBOARD_PATTERN.NoMatch;
    }

    /// <summary>
    /// A repeated pattern goes down if the cell below is free and would touch no same pattern two
    /// rows down or to the lower-left; otherwise it goes right. A changed pattern starts at row 0
    /// of the first column with an empty top cell.
    /// </summary>
    private void ProcDisplayData(BCR_SCOREBOARD_PATTERN patternMatch) {
        
        if (displayDataCount > 0 && displayData[column, row] == (int)patternMatch) {

            if (row + 1 < DisplayRowMax && displayData[column, row+1] <= -1 && 
                !(row + 2 < DisplayRowMax && displayData[column, row+2] == (int)patternMatch) && !(column - 1 > 0 && displayData[column-1, row+1] == (int)patternMatch)) {

                row ++;

            } else {

                column ++;
                if (column >= DataColumnMax) {
                    column = DataColumnMax - 1;
                }

                if (displayData[column, row] >= 0) {
                    column = DataColumnMax - 1;
                }
            }                
        }
        else {
            for (int i = 0 ; i < DataColumnMax ; ++i) {
                if (displayData[i, 0] == -1) {
                    column = i;
                    row = 0;
                    break;
                }
            }
        }
        
        displayData[column, row] = (int)patternMatch;

        displayDataCount ++;
    }

    /// <summary>
    /// PatternMatch reads only columns left of the new cell, so the unstored guess is enough.
    /// </summary>
    public BCR_SCOREBOARD_PATTERN Predict(int nextWinner) {

        int localColumn;
        int localRow = 0;
        if (ProcData(nextWinner, out localColumn, out localRow) == false) {
            return BCR_SCOREBOARD_PATTERN.Ready;
        }

        return PatternMatch(localColumn, localRow);
    }
}
