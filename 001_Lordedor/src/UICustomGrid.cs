/*
 * A grid that lays out all its children but keeps only the lines near the visible window active.
 * SetClip, called by UICustomDraggablePanel, fixes the line size and how many lines stay active.
 * Reposition lays items out, and Initialize sorts them into itemList in on-screen order and sets
 * the first window. As the panel scrolls, it calls Culling with its offset; Culling turns that
 * into a line index and toggles only the lines that enter or leave the window. Two dummy sprites
 * at the first and last item mark the grid's full extent while the items between them are
 * inactive.
 */
using UnityEngine;
using System.Collections.Generic;


public class UICustomGrid : UIGrid
{
	public float headerSpace;

	private float clipSize;
	private int lineCount = 0;
	private int currentIndex = 0;
	private int previousIndex = 0;

	private GameObject areaStartDummy = null;
	private GameObject areaEndDummy = null;

	protected List<Transform> itemList = new List<Transform>();


	private void Awake()
	{
		// Inactive children must still be placed by the base layout, so culled items keep their
		// slots instead of collapsing the grid.
		hideInactive = false;
	}
	
	public void Clear()
	{
		itemList.Clear();
	}

	// 재정렬
	public override void Reposition ()
	{
		hideInactive = false;
		base.Reposition ();

		// Initialize runs only once the grid has started; an earlier Reposition just lays items
		// out.
		if (mStarted)
		{
			Initialize();
		}
	}

	// 정렬 비교 메서드
	public int SortByTransform( Transform a, Transform b )
	{
		// Vertical order is the top row first (higher y), then left to right. Otherwise it is the
		// left column first, then top to bottom. Equal positions compare as 0.
		if (arrangement == Arrangement.Vertical)
		{
			if( a.localPosition.y > b.localPosition.y )
				return -1;
			
			if( a.localPosition.y < b.localPosition.y )
				return 1;
			
			if( a.localPosition.x < b.localPosition.x )
				return -1;
			
			if( a.localPosition.x > b.localPosition.x )
				return 1;
		}
		else
		{
			if( a.localPosition.x < b.localPosition.x )
				return -1;
			
			if( a.localPosition.x > b.localPosition.x )
				return 1;
			
			if( a.localPosition.y > b.localPosition.y )
				return -1;
			
			if( a.localPosition.y < b.localPosition.y )
				return 1;
		}
		
		return 0;
	}
	
	// 초기화
	protected void Initialize()
	{		
		// lineCount stays 0 until SetClip runs, so a grid without a single-axis
		// UICustomDraggablePanel parent is never culled.
		if (lineCount == 0)
			return;
		
		int startIndex = 0;	// 시작 인덱스
		bool isActive = false;

		// 그리드의 스크롤 뷰 참조
		UICustomDraggablePanel scrollView = NGUITools.FindInParents<UICustomDraggablePanel>( gameObject );

		if( scrollView != null )
		{
			Vector3 currentPos = scrollView.CurrentPosition;
			bool isResetPosition = false;
			float headPos = arrangement == Arrangement.Vertical ? currentPos.y : currentPos.x;
        	// Converts the scroll offset to the first visible line. For example, headPos 250,
        	// headerSpace 10 and clipSize 80 give floor(3) = 3.
        	startIndex = Mathf.FloorToInt( (headPos - headerSpace) / clipSize );

            if (startIndex < 0) startIndex = 0;
			// A line whose first item is past the child count means the list shrank. The scroll and culling
			// state go back to the top.
			if( startIndex * maxPerLine >= this.transform.childCount )
			{
				startIndex = 0;
				isResetPosition = true;
			}
			
			if(isResetPosition)
			{
				currentIndex = 0;
				previousIndex = 0;
				scrollView.ResetPosition();
			}
		}

		// 정렬
		itemList.Clear();

		for( int i=0; i<this.transform.childCount; ++i )
			itemList.Add( this.transform.GetChild(i) );
		
		// Sorting makes the list index follow line order, which the index-to-line arithmetic in
		// Culling depends on.
		itemList.Sort(SortByTransform);


		int index = 0;

		foreach( Transform trans in itemList )
		{
			isActive = false;

			// Keeps lineCount lines active, starting at line startIndex. For example, maxPerLine
			// 2, lineCount 7 and startIndex 3 activate items 6 through 19.
			if( index >= startIndex * maxPerLine && index < ( startIndex + lineCount ) * maxPerLine )
				isActive = true;

			trans.gameObject.SetActive(isActive);

			UICustomGridItem customGridItem = trans.gameObject.GetComponent<UICustomGridItem>();

			if( customGridItem == null )
				customGridItem = trans.gameObject.AddComponent<UICustomGridItem>();
			
			// Each child gets a UICustomGridItem that points back to this grid; the component is
			// added if it is missing.
			customGridItem.CustomGrid = this;

			++index;
		}

		SetHeadAndTail();

		// With previousIndex equal to startIndex, this Culling call returns at once. The loop
		// above already set every item's active state, and this line records the window for later
		// scrolling.
		previousIndex = startIndex;
		Culling(startIndex);
	}
	
	private void SetHeadAndTail()
	{
		// The dummies are created only in play mode.
		if (!Application.isPlaying)
			return;
		
		if (itemList.Count < 1)
		{
			if (areaStartDummy != null)
				areaStartDummy.SetActive( false );

			if (areaEndDummy != null)
				areaEndDummy.SetActive( false );

			return;
		}
		
		if (areaStartDummy == null)
		{
			// Each dummy carries a UISprite, so it counts as a widget under the grid's parent, and
			// it stays active while the items around it are culled.
			areaStartDummy = new GameObject();
			areaStartDummy.name = "GridAreaStart";
			areaStartDummy.transform.parent = this.transform.parent;

			areaStartDummy.AddComponent<UISprite>();
		}
		
		if (areaEndDummy == null)
		{
			areaEndDummy = new GameObject();
			areaEndDummy.name = "GridAreaEnd";
			areaEndDummy.transform.parent = this.transform.parent;

			areaEndDummy.AddComponent<UISprite>();
		}
		
		// The bounds of the first and last sorted items, in the parent's space, give the two
		// dummies their size and position.
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds (this.transform.parent, itemList[0]);
		
		areaStartDummy.transform.localScale = b.size;
		areaStartDummy.transform.localPosition = b.center;
		
		b = NGUIMath.CalculateRelativeWidgetBounds(this.transform.parent, itemList[itemList.Count - 1]);
		
		areaEndDummy.transform.localScale = b.size;
		areaEndDummy.transform.localPosition = b.center;
	}
	
	// 아이템 삭제
	public void RemoveItem( Transform item )
	{
		int index = itemList.IndexOf(item);
		
		// The slot is set to null rather than removed, so later items keep the indices that their
		// lines are computed from. Culling skips null slots.
		if (index != -1)
			itemList[index] = null;
	}

	// 짤리는 부분 설정
	public void SetClip( float width, float height )
	{
		// A width of 0 means a vertical list, whose lines are rows of cellHeight. For example,
		// height 400 and cellHeight 80 give 5 + 2 = 7 active lines.
		if (width == 0)
		{
			clipSize = cellHeight;

			// 시간 버그로 인해 +1개를 +2개로 변경.
			lineCount = Mathf.FloorToInt( height / cellHeight ) + 2;
		}
		else
		{
			clipSize = cellWidth;

			// 시간 버그로 인해 +1개를 +2개로 변경.
			lineCount = Mathf.FloorToInt( width / cellWidth ) + 2;
		}
	}

	// 컬렁(보여지는 부분만 랜더링 하기)
	public void Culling( float currentPosition )
	{
        if( lineCount == 0 )
            return;

        // Uses the same offset-to-line formula as Initialize. Culling(int) is called only when the
        // line changes, so scrolling within one line does no work.
        currentIndex = Mathf.FloorToInt( (currentPosition - headerSpace) / clipSize );

        if (currentIndex < 0) currentIndex = 0;

		if( currentIndex != previousIndex )
			Culling( currentIndex );
	}

    // 컬렁(보여지는 부분만 랜더링 하기)
    public void Culling(int currentIndex)
    {
        if (lineCount == 0)
            return;

        if (previousIndex == currentIndex)
            return;

        // maxLoopCount is the line where the range to deactivate ends; the range starts at
        // previousIndex. A forward move that overlaps the old window deactivates only the lines
        // scrolled past. Any other move uses the whole old window as the range.
        int maxLoopCount = (previousIndex < currentIndex && (previousIndex + lineCount) > currentIndex) ? currentIndex : (previousIndex + lineCount);

        if ( maxLoopCount >= (currentIndex + lineCount) && previousIndex < (currentIndex + lineCount) )
            previousIndex = currentIndex + lineCount;

        for (int i = previousIndex * maxPerLine; i < maxLoopCount * maxPerLine; ++i)
        {
            // Line ranges can run past the end of the list, so each index is bounds-checked.
            if (i < itemList.Count)
            {
                if (itemList[i] != null)
                    itemList[i].gameObject.SetActive(false);
            }
        }
        
        for (int i = currentIndex * maxPerLine; i < ( currentIndex + lineCount ) * maxPerLine; ++i)
        {
            if (i < itemList.Count)
            {
                if ( itemList[i] != null )
                    itemList[i].gameObject.SetActive(true);
            }
        }

        // The parameter hides the currentIndex field, so only previousIndex is updated here.
        previousIndex = currentIndex;
    }

	// 기즈모 출력
	private void OnDrawGizmos() 
	{
		// The dummy positions and scales are local to the grid's parent, so the gizmos are drawn
		// in that space.
		Gizmos.matrix = transform.parent.localToWorldMatrix;
		Gizmos.color = Color.yellow;
		
		if (areaStartDummy != null)
			Gizmos.DrawWireCube (areaStartDummy.transform.localPosition, areaStartDummy.transform.localScale);
		
		if (areaEndDummy != null)
			Gizmos.DrawWireCube (areaEndDummy.transform.localPosition, areaEndDummy.transform.localScale);
	}
}
