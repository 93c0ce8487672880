using UnityEngine;

public class ScrollByButton : MonoBehaviour 
{
	/// <summary>
	/// 이동할 패널의 방향
	/// </summary>
	enum DirectionWay
	{
		Right	=	0,
		Left	=	1,
	}
	
	/// <summary>
	/// 타겟 드레그 패널
	/// </summary>
	[SerializeField]
	GameObject			targetScrollPanel;
	/// <summary>
	/// 왼쪽 화살표 버튼
	/// </summary>
	[SerializeField]
	GameObject			leftArraow;
	/// <summary>
	/// 오른쪽 화살표 버튼
	/// </summary>
	[SerializeField]
	GameObject			rightArrow;
	/// <summary>
	/// 이동의 속도
	/// </summary>
	[SerializeField]
	float					moveSpeed			=	12.0f;

	/// <summary>
	/// 드래그 패널의 컨텐츠 객체 배열
	/// </summary>
	Transform[]			dragContensPanelTransform	= null;
	/// <summary>
	/// UIGrid
	/// </summary>
	UIGrid				uiGrid	=	null;
	/// <summary>
	/// 드래그 아이템 1개의 사이즈
	/// </summary>
	Vector3				itemSize				=	new Vector3(0, 0, 0);
	/// <summary>
	/// 스프링 패널
	/// </summary>
	SpringPanel			springPanel	= null;
	/// <summary>
	/// 닿는 지점, 현재 panel의 위치
	/// </summary>
	float				datumPoint	=	0.0f;

	/// <summary>
	/// 스크롤이 끝났을때의 이벤트
	/// </summary>
	public SpringPanel.OnFinished 	onFinished;
	/// <summary>
	/// 이동중인지 확인하는 플래그
	/// </summary>
	bool				movePanel				= false;

	// Use this for initialization
	void Start ( )
	{
		// Both arrows call ClickArrowBtns by name through UIButtonMessage, so renaming that method
		// breaks the buttons.
		UIButtonMessage uiLeftBtnMessage = leftArraow.AddComponent < UIButtonMessage > ( );
		uiLeftBtnMessage.target					= this.gameObject;
		uiLeftBtnMessage.functionName			= "ClickArrowBtns";

		UIButtonMessage uiRightBtnMessage = rightArrow.AddComponent < UIButtonMessage > ( );
		uiRightBtnMessage.target				= this.gameObject;
		uiRightBtnMessage.functionName			= "ClickArrowBtns";
		
		if(springPanel == null)
		{
			// UIRoot(Event System Holder)는 SpringPanel이 존재하지 않으면 포커스를 잡지 않느다.
			// 그러므로 비활성화시 스프링 패널을 부착해 두자.
			springPanel = targetScrollPanel.GetComponent<SpringPanel>();
			
			if(springPanel == null)
				springPanel = targetScrollPanel.AddComponent<SpringPanel>();
		}

		springPanel.onFinished       	= new SpringPanel.OnFinished(OnMoveFinished);
	}

	void InitDraggableItem()
	{
		// Rebuilt on every click so that items added later are counted. A UIGrid must exist under
		// the panel.
		uiGrid								= targetScrollPanel.GetComponentInChildren<UIGrid>();
		itemSize							= new Vector3(uiGrid.cellWidth, uiGrid.cellHeight, 0);
		dragContensPanelTransform			= targetScrollPanel.GetComponentsInChildren<Transform>();
	}

	/// <summary>
	/// 버튼을 클릭했을때 이벤트
	/// </summary>
	void ClickArrowBtns ( Object callerObject )
	{
		InitDraggableItem();
		
		// The arrows are told apart by object name, so the two must be named differently.
		MoveItem ( callerObject.name );
	}

	/// <summary>
	/// 드래그 패널을 이동시킨다.
	/// </summary>
	void MoveItem(string objectName)
	{
		Vector3 vecDragMovingToPos	= targetScrollPanel.transform.localPosition;

		// Further clicks are ignored until OnMoveFinished clears movePanel.
		if ( false == movePanel )
		{
			if(false == ScrollEnd(objectName))
			{
				movePanel = true;
				
				if(objectName == leftArraow.name)
				{
					vecDragMovingToPos.x	+= itemSize.x;
				}

				if(objectName == rightArrow.name)
				{
					vecDragMovingToPos.x	-= itemSize.x;
				}

				SpringPanel.Begin(targetScrollPanel, vecDragMovingToPos, moveSpeed).onFinished = OnMoveFinished;
			}
		}
	}
	
	/// <summary>
	/// 스크롤을 중지할지 판단한다.
	/// </summary>
	bool ScrollEnd(string objectName)
	{
		// Both extremes start at 0, so the leftmost x is never above 0 and the rightmost never
		// below it.
		Vector3		latestPosition			=	new Vector3(0, 0, 0);
		Vector3		earlyPosition			=	new Vector3(0, 0, 0);
		float		cellWidth				=		uiGrid.cellWidth;

		UIPanel	uiPanel			=	null;

		for ( int i = 0 ; i < dragContensPanelTransform.Length ; ++i )
		{
			Transform treansform = dragContensPanelTransform[i];

			if ( treansform.GetComponent < UIDragPanelContents > ( ) != null )
			{
				if ( treansform.GetComponent < UIDraggablePanel > ( ) == null )
				{
					if ( latestPosition.x <= treansform.localPosition.x )
					{
						latestPosition = treansform.localPosition;
					}
					else if ( earlyPosition.x >= treansform.localPosition.x )
					{
						earlyPosition = treansform.localPosition;
					}
				}
			}
		}

		uiPanel							=	targetScrollPanel.GetComponent < UIPanel > ( );
		datumPoint						=	uiPanel.transform.localPosition.x;

		// Example with cellWidth 100 and items at x 0 to 400: left is blocked while datumPoint >
		// -100 and right while datumPoint < -100, so the panel rests at 0, -100 or -200.
		if(earlyPosition.x - cellWidth < datumPoint)
		{
			if(objectName == leftArraow.name)
				return true;
		}
		if(datumPoint - cellWidth < -latestPosition.x + cellWidth * 2)
		{
			if(objectName == rightArrow.name)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// 드래그 패널 이동의 완료시 처리
	/// </summary>
	void OnMoveFinished ( )
	{
		movePanel = false;
	}
}
