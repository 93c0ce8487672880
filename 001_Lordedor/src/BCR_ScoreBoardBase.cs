/*
 * Base class for scrolling baccarat score boards. A subclass sets row and column, places a symbol
 * with AddSymbol, then calls base Add, which widens the background grid and moves the spring panel
 * so the newest columns stay in view. Data pool events drive the board: a full assignment clears
 * it and replays every outcome, an add appends one outcome, and a remove-all clears it. Clear and
 * Add both raise OnUpdatePredict so views that depend on the board refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using BACCARAT;

public class BCR_ScoreBoardBase : MonoBehaviour {
	[SerializeField]
	protected UIDraggablePanel	dragPanel;
	[SerializeField]
	private SpringPanel			springPanel;
	[SerializeField]
	protected UISprite			bgGridSprit;
	[SerializeField]
	protected GameObject		symbolRoot;
	[SerializeField]
	protected GameObject		symbolPrefab;
	[SerializeField]
	protected Vector2			symbolGap = Vector2.one;
	[SerializeField]
	protected int				displayCountInAColumn = 1;
	[SerializeField]
	protected int				displayColumnMax;

	protected int	row;
	protected int	column;

	private int	columnMax;
	private bool initialized;
	//--------------------------------------------------------------------------
	// event
	//--------------------------------------------------------------------------
	void Awake()
	{
		// Clear sets initialized, so if it has already run, Awake leaves the existing symbols and
		// position alone.
		if( !initialized )
		{
			Clear();
		}
	}

	void Start() 
	{
		BaccaratDataPool.Instance.onAssignScoreBoard 	+= OnAssignScoreBoard;
		BaccaratDataPool.Instance.onAddScoreBoard 		+= OnAddScoreBoard;
		BaccaratDataPool.Instance.onRemoveAllScoreBoard	+= OnRemoveAllScoreBoard;
	}
	//--------------------------------------------------------------------------
	// event-callback
	//--------------------------------------------------------------------------
	void OnAssignScoreBoard(List<OUTCOMEBACCARAT> datas)
	{
		Clear();
		for(int cnt=0; cnt < datas.Count; cnt++)
			Add(datas[cnt]);
	}

	void OnAddScoreBoard(OUTCOMEBACCARAT data)
	{
		Add(data);
	}

	void OnRemoveAllScoreBoard()
	{
		Clear();
	}
	//--------------------------------------------------------------------------
	// func-protected
	//--------------------------------------------------------------------------
	public virtual void Add(OUTCOMEBACCARAT outcome)
	{
		UpdateBgGridSize();
		UpdatePanelPosition();
		
		BaccaratCallback.Instance.Callback.RaiseCallback("OnUpdatePredict", null);
	}

	/// <summary>
	/// The symbol goes to the current column along x and the current row along y, each scaled by
	/// symbolGap, so row and column must be set before the call.
	/// </summary>
	protected GameObject AddSymbol()
	{
		GameObject obj = NGUITools.AddChild(symbolRoot, symbolPrefab);
		
		Vector3 pos = Vector3.zero;
		pos.x = column * symbolGap.x;
		pos.y = row * symbolGap.y;
		obj.transform.localPosition = pos;

		return obj;
	}

	public virtual void Clear()
	{
		NGUITools.DestroyChildren(symbolRoot);

		row = 0;
		column = 0;
		columnMax = displayColumnMax;
		UpdatePanelPosition();

		initialized = true;

		BaccaratCallback.Instance.Callback.RaiseCallback("OnUpdatePredict", null);
	}

	private void UpdateBgGridSize()
	{
		int dispColumnCnt = 0;
		if( displayCountInAColumn != 0 )
		{
			// Rounds column+1 up to whole blocks of displayCountInAColumn. For example, with 4 per
			// block and column 5: 6/4 = 1 with remainder 2, so 2 blocks, which is 8 columns.
			dispColumnCnt = (column + 1) / displayCountInAColumn;
			if((column + 1) % displayCountInAColumn != 0)
				dispColumnCnt ++;
		}
		// columnMax only grows. Only Clear shrinks the grid, by setting it back to
		// displayColumnMax.
		columnMax = Mathf.Max(dispColumnCnt * displayCountInAColumn, columnMax);
		if( bgGridSprit != null )
		{
			Vector3 scale = bgGridSprit.transform.localScale;
			scale.x = columnMax * symbolGap.x;
			bgGridSprit.transform.localScale = scale;
		}

		// Unsubscribes itself so that the resize queued by UpdatePanelPosition runs once per
		// spring.
		if( springPanel != null )
        	springPanel.onFinished -= UpdateBgGridSize;
	}

	private void UpdatePanelPosition()
	{
		if( springPanel != null )
		{
			// Once writing reaches the visible width, the panel scrolls left by the overflow. For
			// example, columnMax 12, displayColumnMax 10 and gap 20 give a target x of -40.
			if(column >= displayColumnMax)
				springPanel.target.x = ((columnMax - displayColumnMax) * symbolGap.x) * -1;
			else
			{
				// While the board still fits, the panel scrolls back to 0 and the grid is resized
				// again when the spring finishes.
				springPanel.target.x = 0f;
				//on finished spring
				springPanel.onFinished += UpdateBgGridSize;
			}
			springPanel.enabled = true;
		}
	}
}
