/*
 * Drives a lobby channel screen with tabs, where tab index 0 lists baccarat tables and tab 1 shows
 * recommended-game banners. Awake registers response callbacks with SequenceContents and restores
 * the last saved tab. Start applies that tab one frame later. SetCurrentTab recolours and
 * re-layers the tabs, then calls UpdateChannelInfo, which either rebuilds the baccarat items from
 * ContentsInfo or shows the banner panel. For the baccarat list, ArrangeChannelItems computes a
 * scroll amount that Update applies to the drag panel on the next frame through the updateTodo
 * flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KLP;

public class ChannelUI : KLPMessageMono
{

	[SerializeField] GameObject[] itemPrefabs;
	[SerializeField] public string[] channelClassName;
	[SerializeField] UISprite gameColorLine;
	[SerializeField] UISprite gameColorBackground;
	[SerializeField] Color[] gameLineColors;
	[SerializeField] Color[] gameColors;
	[SerializeField] UICheckbox[] tabCheckboxes;
	[SerializeField] UISprite[] tabInactivesForDepth;
	[SerializeField] GameObject[] tabDecosActive;
	[SerializeField] GameObject[] tabContents;
	[SerializeField] Transform[] channelItemContainers;
	[SerializeField] List<string> baccaratActiveBgSpiteNames;
	[SerializeField] List<string> baccaratInactiveBgSpiteNames;

	/// <summary>
	/// Starts at -1 so that the first SetCurrentTab call never returns early, whatever the saved
	/// tab is.
	/// </summary>
	private int currentGameTab = -1;
	/// <summary>
	/// Maps each entry of channelClassName to its array index; if a name is repeated, the later
	/// index wins.
	/// </summary>
	Dictionary<string, int> classNameIndexMap;
	/// <summary>
	/// Scroll position for the drag panel; Update reads it while updateTodo is set.
	/// </summary>
	public float dragAmount = 0.1f;
	[SerializeField]UIDraggablePanel dragPanel;
	/// <summary>
	/// Set by ArrangeChannelItems and cleared by Update, so each arrangement is applied to the drag
	/// panel exactly once.
	/// </summary>
	private bool updateTodo = false;

	public int activeChannelCount = 1;
	public int maxItemCountOnScreen = 3;
	private List<bool> activeChannelTables;
	private List<GameChannelData> baccaratData;
	List<ChannelItem> baccaratItems = new List<ChannelItem>();
	/// <summary>
	/// Scroll step per leading item, indexed by the table count minus one, so it covers tables of 1
	/// to 10 items.
	/// </summary>
	private float[] offsetX = {
		0f	,	// 1개 있을 때
		0f	,	// 2개 있을 때
		0f	,	// 3개 있을 때
		0f	,	// 4개 있을 때
		0f	,	// 5개 있을 때
		0.474f	,	// 6개 있을 때
		0.286f	,	// 7개 있을 때
		0.21f	,	// 8개 있을 때
		0.1833f,	// 9개 있을 때
		0.1546f	// 10개 있을 때
	};
	void Awake()
	{
		KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback( "OnGetEpilogueBanner", OnGetEpilogueBanner );
		KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback( "OnGetChannelInfo", OnGetChannelInfo );

		Init();

		// The saved tab key is built per user through GetStringConcatUSN, so each user restores
		// their own tab.
		if( PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN("ChannelUI.LastTabIndex")) )
			lastTabIndex = PlayerPrefs.GetInt(CommonTools.GetStringConcatUSN("ChannelUI.LastTabIndex"));

	}

	void OnDestroy()
	{
		// Callbacks are removed only while the singleton is still active.
		if( KLPMessageMonoSingleton<SequenceContents>.IsActive )
		{
			KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback( "OnGetEpilogueBanner", OnGetEpilogueBanner );
			KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback( "OnGetChannelInfo", OnGetChannelInfo );
		}

		if(DrareVo.Common.NmSingletonMono<UserTracking>.IsActive) DrareVo.Common.NmSingletonMono<UserTracking>.Instance.EndGroupEvent("추천게임 배너");
	}

	/// <summary>
	/// Static, so the last shown tab carries over to later instances of this screen within the same
	/// run.
	/// </summary>
	public static int lastTabIndex = 0;
	IEnumerator Start()
	{
		// Waits one frame before selecting the saved tab.
		yield return null;
		SetCurrentTab( lastTabIndex );
	}

	// Update is called once per frame
	void Update()
	{
		if(updateTodo)
		{
			updateTodo = false;
			if(dragPanel != null)
			{
				dragPanel.SetDragAmount(dragAmount, 0, false);
			}
		}
	}

	/// <summary>
	/// UI hooks: OnActivate2 drives tab 0 and OnActivate3 drives tab 1.
	/// </summary>
	public void OnActivate2( bool enable ){	OnClickTab( enable, 0 ); }
	public void OnActivate3( bool enable ){	OnClickTab( enable, 1 ); }

	void OnClickTabBaccarat()
	{
		DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEvent("로비", "[탭] 바카라");

		DrareVo.Common.NmSingletonMono<UserTracking>.Instance.EndGroupEvent("추천게임 배너");
	}

	void OnClickTabRecommendGame()
	{
		SelleDor.Unity.PPPlugController.Instance.LogTrackingEvent("bc_650_g_r_tap", "IMP");

		DrareVo.Common.NmSingletonMono<UserTracking>.Instance.OneGroupEvent("로비", "[탭] 추천게임");

		DrareVo.Common.NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("추천게임 배너");
	}

	/// <summary>
	/// When a tab is unchecked, its Background sprite is reset to white. When it is checked, the
	/// tab becomes current and its index is saved. Tab 1 is never saved, so it is not restored on
	/// the next visit, but checking it loads the banners.
	/// </summary>
	private void OnClickTab( bool enable, int index )
	{
		if( !enable )
		{
			tabCheckboxes[index].transform.Find( "Background" ).gameObject.GetComponent<UISprite>().color = Color.white;
		}

		if( enable )
		{
			SetCurrentTab( index );
			if ( index != 1 ) // recommended Channel은 저장 안함
				PlayerPrefs.SetInt(CommonTools.GetStringConcatUSN("ChannelUI.LastTabIndex"), index);
		}

		if ( index == 1 && enable )
		{
			RequestRecommendedGames();
		}
	}



	/// <summary>
	/// Turns off every tab's BoxCollider for one frame, then turns them back on, which blocks taps
	/// during that frame.
	/// </summary>
	IEnumerator ProcessTabClickable()
	{
        UICheckbox[] tabs = tabCheckboxes;
		for (int i = 0 ; i < tabs.Length ; ++i)
		{
			UICheckbox btn = tabs[i];
			btn.GetComponent<BoxCollider>().enabled = false;
		}
		yield return null;
		for (int i = 0 ; i < tabs.Length ; ++i)
		{
			UICheckbox btn = tabs[i];
			btn.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Counts the entries that are true and finds the first one (0 if none). It scrolls to the end
	/// (1) when the last entry is active with fewer active entries than fit on screen, or when
	/// fewer than maxItemCountOnScreen entries follow the first active one. Otherwise it scrolls by
	/// offsetX times the first active index. Example with size 8, max 3 and the table FFTTTTFF: 5
	/// entries follow index 2, the last entry is false and 4 active is not below 3, so dragAmount =
	/// 0.21 * 2 = 0.42.
	/// </summary>
	private void ArrangeChannelItems(List<bool> activeChannelTable, UIDraggablePanel dragPanel)
	{
		int size = activeChannelTable.Count;
		int cntActive = 0;
		int firstActiveIdx = -1;
		for(int i = 0; i<activeChannelTable.Count; i++)
		{
			if(activeChannelTable[i]) cntActive++;
			if (firstActiveIdx == -1)
            {
				if (activeChannelTable[i]) firstActiveIdx = i;
            }
		}
		if (firstActiveIdx == -1) firstActiveIdx = 0;

		bool all = (activeChannelTable[size - 1]&& cntActive < maxItemCountOnScreen)   ||  (size - (firstActiveIdx + 1) < maxItemCountOnScreen) ;
		if (all)
		{
			dragAmount = 1;
			updateTodo = true;
		}
		else
		{
			// With few active entries, it steps back one so that the item before the first active
			// one stays in view.
			if (firstActiveIdx > 0 && cntActive < maxItemCountOnScreen ) firstActiveIdx--;
			dragAmount = offsetX[size-1] * firstActiveIdx;
			updateTodo = true;
		}
	}

	/// <summary>
	/// Scrolls the drag panel to its end one frame later.
	/// </summary>
	IEnumerator TempDrag()
	{
		yield return null;
		dragPanel.SetDragAmount(1, 0, false);
	}

	/// <summary>
	/// Shows the loading popup; OnGetChannelInfo hides it again when the response arrives.
	/// </summary>
	public void RequestUpdateChannelUI()
	{
		PopupTools.ShowLoading( true );
		KLPMessageMonoSingleton<SequenceContents>.Instance.APICall( "/channel_info", KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetChannelInfo );
	}


	private void Init()
	{
		classNameIndexMap = new Dictionary<string, int>();
		for(int i=0; i<channelClassName.Length; i++)
		{
			classNameIndexMap[channelClassName[i]] = i;
		}
	}

	/// <summary>
	/// Same-tab calls are ignored. The colour arrays, tabContents and channelItemContainers are all
	/// indexed by tabIndex, and the loop uses tabContents.Length to index channelItemContainers
	/// too, so those two arrays must be at least as long as each other.
	/// </summary>
	void SetCurrentTab( int tabIndex )
	{
		if (currentGameTab == tabIndex)
			return;
		currentGameTab = tabIndex;

		gameColorLine.color = gameLineColors[tabIndex];
		gameColorBackground.color = gameColors[tabIndex];
		for( int i=0; i<tabDecosActive.Length; i++ )
		{
            tabDecosActive[i].SetActive(i == tabIndex);
		}
		
		SetTabDepth( tabIndex );
		// Receives lastTabIndex before it is overwritten at the end of this method, so it gets the
		// previous tab.
		SetMovingTab( lastTabIndex, tabIndex );

		for( int i=0; i<tabContents.Length; i++ )
		{
			bool isActive = i==tabIndex;

			Vector3 pos = tabContents[i].transform.localPosition;
			// The active tab's content and item container are moved forward to z -2; all others go
			// back to 0.
			pos.z = isActive ? -2 : 0;
			tabContents[i].transform.localPosition = pos;

			pos = channelItemContainers[i].transform.localPosition;
			pos.z = isActive ? -2 : 0;
			channelItemContainers[i].transform.localPosition = pos;

			if( !isActive && i < tabCheckboxes.Length && tabCheckboxes[i] != null )
				if( tabCheckboxes[i].transform.Find( "Background" ) != null )
					if( tabCheckboxes[i].transform.Find( "Background" ).GetComponent<UISprite>() != null ) 
						tabCheckboxes[i].transform.Find( "Background" ).GetComponent<UISprite>().depth = -10 + i;
		}


		OrderTabButton( tabIndex );
		// Hiding the inactive contents is delayed by one frame, while the z and depth changes
		// above take effect at once.
		StartCoroutine( DisableInactiveTab( currentGameTab ) );

		if( !tabCheckboxes[tabIndex].isChecked )
		{
			tabCheckboxes[tabIndex].isChecked = true;
		}

		UpdateChannelInfo();
		
		lastTabIndex = tabIndex;
	}

	/// <summary>
	/// Fixed layering order for the unselected tabs: tab 1 gets depth -10, tab 2 gets -11, tab 0
	/// gets -12 and tab 3 gets -13. The selected tab is skipped, and nothing changes when there are
	/// fewer than four checkboxes.
	/// </summary>
	void OrderTabButton( int tabIndex )
	{
		int[] orderList = new int[]{1,2,0,3};
		
		if( tabCheckboxes.Length < orderList.Length )
		{
			return;
		}

		for( int i=0; i < orderList.Length; i++ )
		{
			int targetTabIndex = orderList[i];

			if( tabIndex == targetTabIndex )
				continue;

			if( i >= tabCheckboxes.Length )
				continue;

			if( tabCheckboxes[targetTabIndex] == null )
				continue;
				
			if( tabCheckboxes[targetTabIndex].transform.Find( "Background" ) == null )
				continue;

			if( tabCheckboxes[targetTabIndex].transform.Find( "Background" ).GetComponent<UISprite>() == null )
				continue;

			tabCheckboxes[targetTabIndex].transform.Find( "Background" ).GetComponent<UISprite>().depth = -10 - i;
		}
	}

	/// <summary>
	/// After one frame, only the content at tabIndex stays active.
	/// </summary>
	IEnumerator DisableInactiveTab( int tabIndex )
	{
		yield return null;

		for( int i=0; i<tabContents.Length; i++ )
		{
			bool isActive = i==tabIndex;
			tabContents[i].SetActive( isActive );
		}
	}

	void SetCurrentTabDecoration( int tabIndex )
	{

	}

	// tab별 UISprite의 depth를 정해줌
	void SetTabDepth( int tabIndex )
	{
		// Tabs to the right of the selected one get -1, -2, … moving rightwards, and tabs to the
		// left get -9, -8, … rising toward it. For tab 2 of 5 this gives 0→-9, 1→-8, 3→-1, 4→-2,
		// and the selected tab is left unchanged.
		int toTheRightCounter = 0;
		int toTheLeftCounter = -10;

		for( int i=0; i<tabInactivesForDepth.Length; i++ )
		{
			if( i > tabIndex )
			{
				if( tabInactivesForDepth[i] != null )
					tabInactivesForDepth[i].depth = --toTheRightCounter;
			}
			else if( i < tabIndex )
			{
				if( tabInactivesForDepth[i] != null )
					tabInactivesForDepth[i].depth = ++toTheLeftCounter;
			}
		}
	}

	void SetMovingTab( int previousTab, int tabIndex )
	{

	}

	void UpdateBaccarat()
	{
		// Does nothing until ContentsInfo holds baccarat data.
		if( DrareVo.Common.NmSingleton<ContentsInfo>.Instance.baccaratChannelData == null ) return;

		baccaratData = new List<GameChannelData>();

		// Each entry is taken as TableGameChannelData by the foreach and copied into a fresh list
		// that ArrangeChannelItems later reads.
		foreach(TableGameChannelData data in DrareVo.Common.NmSingleton<ContentsInfo>.Instance.baccaratChannelData)
		{
			baccaratData.Add( data );
		}

		CreateTableGamesAndSlots( ChannelCategory.kBaccarat, baccaratItems, baccaratData );
	}

	void UpdateRecommendedGames()
    {
		// Makes the current tab's panel the one that Update scrolls, and resets its scroll to the
		// start.
		dragPanel = tabContents[currentGameTab].GetComponent<UIDraggablePanel>();
		dragPanel.gameObject.SetActive(true);
		channelItemContainers[1].gameObject.SetActive(true);
		dragPanel.SetDragAmount(0f,0f,false);
	}

	// 배너 정보를 읽어와 item 생성
	void CreateRecommendedGamesChannels()
	{
		int index = 1; // recommended
		Transform itemContainer = channelItemContainers[index];

		tabContents[index].SetActive(true);
		channelItemContainers[index].gameObject.SetActive(true);

		// Existing banners are destroyed before one item per banner is created, 200 units apart,
		// and the UIGrid then lays them out.
		DestroyAllChildren(itemContainer); // 기존 아이템 파괴

		List<EpilogueBannerItem> data = DrareVo.Common.NmSingleton<ContentsInfo>.Instance.recommendedGameList;

		for(int i = 0; i < data.Count; i++)
		{
			GameObject prefab = itemPrefabs[index];
			GameObject instance = GameObject.Instantiate(prefab);

			instance.transform.parent = itemContainer;
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = new Vector3( 200*i, 0, 0 );

			ChannelItem item = instance.GetComponent<ChannelItem>();
			item.InitRecommendedGameItem(data[i].mainImageLink, data[i].urlLink, data[i].referrerCode, data[i].trackingCategory);
		}

		activeChannelTables = new List<bool>();
		activeChannelTables.Add(false);
		activeChannelTables.Add(true);
		activeChannelTables.Add(true);
		activeChannelTables.Add(true);

		itemContainer.GetComponent<UIGrid>().Reposition();
		tabContents[index].GetComponent<UIDraggablePanel>().SetDragAmount(0f,0f,false);
	}

	// 읽어온 데이터로 채널 갱신
	void SetRecommendedGamesChannels()
	{
		if (dragPanel != null) dragPanel.gameObject.SetActive(true);

		int index = 1; // recommended
		Transform parentContainer = channelItemContainers[index];
		int itemCount = parentContainer.childCount;

		List<EpilogueBannerItem> data = DrareVo.Common.NmSingleton<ContentsInfo>.Instance.recommendedGameList;

		for(int i = 0; i < itemCount; i++)
		{
			GameObject itemObject = parentContainer.GetChild(i).gameObject;

			if(i >= data.Count)
			{ // 파라미터가 더 적음 = 기존 배너보다 실제 패킷의 배너 데이터가 적음
				itemObject.SetActive(false);
				continue; // 비활성화
			}

			ChannelItem item = itemObject.GetComponent<ChannelItem>();
			item.InitRecommendedGameItem(data[i].mainImageLink, data[i].urlLink, data[i].referrerCode, "");
		}
	}

	void RequestRecommendedGames()
	{
		// The banner list is fetched only once; after that, the items are created when the
		// container is empty and refreshed otherwise.
		if(DrareVo.Common.NmSingleton<ContentsInfo>.Instance.recommendedGameList == null )
			KLPMessageMonoSingleton<SequenceContents>.Instance.APICall( "/epilogue_banner", KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetEpilogueBanner);
		else
		{
			if(channelItemContainers[1].childCount == 0) CreateRecommendedGamesChannels();
			else SetRecommendedGamesChannels();
		}
	}

	void OnGetEpilogueBanner( object message )
	{
		// Ignores the response if the user has already left tab 1.
		if ( currentGameTab != 1 ) return;
		CreateRecommendedGamesChannels();
	}

    // 채널 정보 요청에 대한 응답
    void OnGetChannelInfo( object message )
    {
	    PopupTools.ShowLoading( false );

        UpdateChannelInfo();
    }

    // 각 채널별 정보를 읽어 ui update
    public void UpdateChannelInfo()
    {
		// Any tab value other than these two cases leaves the UI unchanged.
		switch ( (ChannelCategory)currentGameTab )
		{
		case ChannelCategory.kBaccarat:
			UpdateBaccarat();
			break;
		case ChannelCategory.RecommendGame:
			UpdateRecommendedGames();
            break;
		}	// switch end
	}

	// commons
	bool IsEnterableChannel( ChannelCategory channelCat, GameChannelData channelData )
	{
		// Both checks use the range from minEntryMoney (inclusive) to maxEntryMoney (exclusive).
		// Activity uses money including the safe, and entry uses the plain PokerMoney. Example
		// with range 1000–10000, 5000 with safe and 500 without: the channel is active but cannot
		// be entered.
		bool active = IsActiveChannelByKeepMoney( channelCat, channelData );
		if( active )
		{
			long moneyWithKeep = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney;

			bool canEnter = moneyWithKeep >= channelData.minEntryMoney && moneyWithKeep < channelData.maxEntryMoney;
			return canEnter;
		}

		return false;		
	}

	bool IsActiveChannelByKeepMoney( ChannelCategory channelCat, GameChannelData channelData )
	{
		long moneyWithKeep = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoneyWithSafe;

		bool active = moneyWithKeep >= channelData.minEntryMoney && moneyWithKeep < channelData.maxEntryMoney;

		return active;
	}


	/// <summary>
	/// The items list persists between calls. It is grown from its current count to match the data,
	/// with new items at x = 200*i, and trimmed from the end by destroying surplus objects. Every
	/// item is then reinitialised with its entry state, its activity state and its background
	/// sprite.
	/// </summary>
	void CreateTableGamesAndSlots( ChannelCategory channelCat, List<ChannelItem> items, List<GameChannelData> channelData )
	{
		int index = (int)channelCat;

		tabContents[index].SetActive( true );


		Transform itemContainer = channelItemContainers[index];

		int count = channelData.Count;

		for (int i = items.Count; i < count; i++)
		{
			GameObject prefab = itemPrefabs[index];
			GameObject instance = GameObject.Instantiate(prefab);

			instance.transform.parent = itemContainer;
            instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = new Vector3( 200*i, 0, 0 );

			ChannelItem item = instance.GetComponent<ChannelItem>();
			items.Add( item );
		}


		for(int i = items.Count - 1; i >= count; i--)
		{
			GameObject deleteTable = items[i].gameObject;
			GameObject.DestroyObject(deleteTable);

			items.RemoveAt(i);
		}

		List<bool> activeChannelTable = new List<bool>();

		for (int i = 0; i < count; i++)
		{
			bool canEnter = IsEnterableChannel(channelCat, channelData[i]);
			bool tableActive = IsActiveChannelByKeepMoney(channelCat, channelData[i]);

			string bgSpriteName = FindBgSriteName( channelCat, tableActive, channelData[i] );

			items[i].Initialize( channelCat, i, channelData[i], canEnter, tableActive, bgSpriteName );
			activeChannelTable.Add( canEnter );
		}

		itemContainer.GetComponent<UIGrid>().Reposition();

		// Scroll placement is computed from the keep-money activity of each channel, not from
		// enterability.
		ArrangeChannelItems( index);
	}

	/// <summary>
	/// Always reads baccaratData whatever tab is given, returns while it is null, and makes the
	/// tab's panel the one Update scrolls.
	/// </summary>
	private void ArrangeChannelItems(int currentTab)
	{
		List<GameChannelData> data = null;

		data = baccaratData;

		if (data == null) return;
		UIDraggablePanel tempPanel = tabContents[currentTab].GetComponent<UIDraggablePanel>();
        dragPanel = tempPanel;

		{
			List<bool> tempTable = new List<bool>();

			for (int i = 0; i < data.Count; ++i)
			{
				bool b = IsActiveChannelByKeepMoney((ChannelCategory)currentTab, data[i]);

				tempTable.Add(b);
			}

			ArrangeChannelItems(tempTable, tempPanel);
		}
	}

	void CreateSlotCommingSoon( Transform itemContainer, string[] slotSprites )
	{

	}
	
	string FindBgSriteName( ChannelCategory gameType, bool activeChannel, GameChannelData channelData )
	{
		string result = null;
		// Serials start at 1, so serial 1 maps to sprite index 0. A serial past the end of the
		// list uses the last name; for example, serial 7 with 5 names uses index 4. Categories
		// other than baccarat return null.
		int serialMinusOne = channelData.serial-1;

		switch( gameType )
		{
		case ChannelCategory.kBaccarat:
			{
				if( serialMinusOne >= baccaratActiveBgSpiteNames.Count )
				{
					result = activeChannel ? baccaratActiveBgSpiteNames[baccaratActiveBgSpiteNames.Count-1] : baccaratInactiveBgSpiteNames[baccaratActiveBgSpiteNames.Count-1];
				}
				else result = activeChannel ? baccaratActiveBgSpiteNames[serialMinusOne] : baccaratInactiveBgSpiteNames[serialMinusOne];
				break;
			}

		default: break;
		}

		return result;
	}
	
	void DestroyAllChildren ( Transform target )
    {
        int count = target.childCount;
        // Walks the children backwards from the last one down to index 0.
        for (int i = (count - 1); i >= 0; --i)
        {
            Destroy(target.GetChild(i).gameObject);
        }
	}

}
