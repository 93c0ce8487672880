/*
 * Builds and maintains chip stacks inside the stack groups found among this object's children.
 * Awake copies the serialized gap and drop settings into static fields read through the static
 * getters, and it indexes every PokerChipsStackGroup child by its GetGroupIndex. Chips are clones
 * of the template sprites in spriteChips, and new stacks are clones of stackDummy. UpdateChips
 * builds a whole new stack for an amount with CreateChipStack, hands it to the group in place of
 * the old one, and destroys the old stack.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PokerChips : MonoBehaviour {
	[SerializeField]
	private GameObject shadow;

	[SerializeField]
	private GameObject collections;

	[SerializeField]
	private GameObject stacksRoot;              // 칩들이 쌓일 그룹

	[SerializeField]
	private PokerChipsStack stackDummy;         // 각각의 스택들

	[SerializeField]
	private bool useGapRandom;                  // 칩들이 그룹에 쌓일 때 사용할 랜덤 유무

	private int groupCount;

	/// <summary>
	/// Parallel to spriteChips: the position of a denomination in this list picks its sprite
	/// template in the group-indexed AddChip and in GetChipObject.
	/// </summary>
	public List<PokerChipsCommon.CHIPMONEY> money = new List<PokerChipsCommon.CHIPMONEY>();

	public List<UISprite> spriteChips = new List<UISprite>();

	[SerializeField]
	private string prefixStackGroup = "StackGroup_";

	[SerializeField]
	private string prefixStackInGroup = "Stack_";

	[SerializeField]
	private float gap = 5;

	[SerializeField]
	private float gapRandom = 5;

	[SerializeField]
	private int stackGroupCount = 1;

	[SerializeField]
	private int stackCountPerGroup = 1;

	[SerializeField]
	private int maxChipCount = 15;

	[SerializeField]
	private List<PokerChipsStackGroup> groupList = new List<PokerChipsStackGroup>();

	/// <summary>
	/// Filled in Awake from groupList, keyed by each group's own index rather than its child order.
	/// </summary>
	private Dictionary<int, PokerChipsStackGroup> groupDic = new Dictionary<int, PokerChipsStackGroup>();

	[SerializeField]
	private float chipDropOffset = 10;

	[SerializeField]
	private float chipDropDuration = 0.1f;


	[SerializeField]
	private string chipTag = "smallchip";


	/// <summary>
	/// Static copies of gap, chipDropOffset and chipDropDuration; each Awake overwrites them, so
	/// with several instances the last one to wake wins.
	/// </summary>
	private static float _chipGap = 4;
	public static float GetChipGap()
	{
		return _chipGap;
	}
	private static float _chipDropOffset = 1;
	public static float GetChipDropOffset()
	{
		return _chipDropOffset;
	}
	private static float _chipDropDuration = 0.1f;
	public static float GetChipDropDuration()
	{
		return _chipDropDuration;
	}
	
	void Awake () {
		_chipGap = gap;
		_chipDropOffset = chipDropOffset;
		_chipDropDuration = chipDropDuration;

		groupList.Clear();
		// With ExecuteInEditMode this also runs in the editor, so the group list is rebuilt from
		// the children each time.
		PokerChipsStackGroup[] groups = GetComponentsInChildren<PokerChipsStackGroup>();
		if(groups != null)
		{
			this.groupList.AddRange(groups);
		}
		groupCount = groupList.Count;
		
		groupDic.Clear();
		for(int i=0;i<groupCount;++i)
		{
			// Dictionary.Add throws on a repeated key, so every group must report a distinct
			// index.
			this.groupDic.Add(this.groupList[i].GetGroupIndex(), this.groupList[i]);
		}
	}

	
	void Start () {
		Init();
	}
	
	void Update () {
	}

	private void Init()
	{
		CommonTools.SetActive(this.collections, false);        // 칩 리스트를 가지고 있는 Hierachy를 숨긴다. 사용되는 칩은 복사되어 생성된다.
		CommonTools.SetActive(this.stacksRoot, true);
	}



	// 현재 사용되는 칩리스트
	private List<long> usingChipList = new List<long>();
	
	/// <summary>
	/// Copies the given amounts and converts each to a CHIPMONEY; amounts with no matching
	/// denomination become Chip_NONE.
	/// </summary>
	public void SetUsingChipList(List<long> _usingChipList)
	{
		if (this.usingChipList == null)
			this.usingChipList = new List<long>();
		if (this.usingChipMoneyList == null)
			this.usingChipMoneyList = new List<PokerChipsCommon.CHIPMONEY>();
		this.usingChipList.Clear();
		this.usingChipMoneyList.Clear();
		
		
		this.usingChipList.AddRange(_usingChipList.ToArray());
		for ( int i = 0; i < this.usingChipList.Count; ++i )
		{
			this.usingChipMoneyList.Add(PokerChipsCommon.LongToChipMoney(this.usingChipList[i]));
		}
	}
	
	private List<PokerChipsCommon.CHIPMONEY> usingChipMoneyList = new List<PokerChipsCommon.CHIPMONEY>();

	/// <summary>
	/// Does a greedy split of money over chipMoneyTable into at most maxChipCount chips, each added
	/// to a fresh stack clone under parent. The returned entries are table indices, which the
	/// stack-level AddChip reads as sprite indices.
	/// </summary>
	public PokerChipsStack CreateChipStack(List<long> chipMoneyTable, long money, Transform parent)
	{
		List<PokerChipsCommon.CHIPMONEY> chips = PokerChipsCommon.BuildChipStackInfo(chipMoneyTable, this.usingChipMoneyList, money, this.maxChipCount);       // 그룹에 칩을 넣기 전에 어떻게 칩을 구성할 것인가를 결정한다.

		PokerChipsStack stackCopy = GetChipStackClone(parent);  // 그룹에 임시 쌓을 스택을 획득
		for ( int i = 0, max = chips.Count; i < max; ++i )
		{
			bool bAdd  = AddChip(stackCopy, chips[i], false, false);         // 스택이 가지고 있는 칩중 하나를 복사해서 쌓이게 한다. 이렇게 하면 다른 스택에는 영향이 가지 않는다.  
		}
		
		return stackCopy;
	}
	
	public bool UpdateChips(List<long> chipMoneyTable, int groupIndex,int stackIndex, long money, bool isMyChips, bool withDropAction = true)
	{
		PokerChipsStack oldStack = GetChipStack(groupIndex, stackIndex);
		if ( oldStack == null )
			return false;
		// The new stack shares the old stack's parent so that it can take the old stack's slot
		// when the group replaces it.
		PokerChipsStack stackCopy = CreateChipStack(chipMoneyTable, money, oldStack.transform.parent);  // 그룹에 임시 쌓을 스택을 획득
		
		bool bUpdate = false;
		if ( groupIndex < 0 || groupIndex > this.stackGroupCount - 1 )
			return bUpdate;
		
		if ( stackIndex < 0 || stackIndex > this.stackCountPerGroup - 1 )
			return bUpdate;
		
		if ( this.groupDic[groupIndex] == null )
			return bUpdate;
		
		stackCopy.ShowGlow(isMyChips);
		// The group returns the stack it held; that stack is hidden and destroyed so that only the
		// new stack remains.
		oldStack = this.groupDic[groupIndex].ReplaceChipStack(stackIndex, stackCopy);

		CommonTools.SetActive(oldStack.gameObject, false);
		Object.DestroyObject(oldStack.gameObject);
		return true;
	}

	public bool AddChip(int groupIndex, int stackIndex, long chipMoney, bool withDropAction = true)
	{
		// Amounts outside the denomination table become Chip_NONE and are refused by the zero
		// check in the overload below.
		PokerChipsCommon.CHIPMONEY money = PokerChipsCommon.LongToChipMoney(chipMoney);
		bool bAdd = AddChip(groupIndex, stackIndex, money, useGapRandom, withDropAction);
		return bAdd;
	}

	public bool AddChip(int groupIndex, int stackIndex, PokerChipsCommon.CHIPMONEY chipMoney, bool useGapRandom, bool withDropAction = true)
	{
		bool bAdd = false;
		if(groupIndex < 0 || groupIndex > this.stackGroupCount-1)
			return bAdd;
		
		if(stackIndex < 0 || stackIndex > this.stackCountPerGroup-1)
			return bAdd;

		if((int)chipMoney == 0)
			return bAdd;

		if(this.stacksRoot == null)
			return bAdd;
		
		if(this.groupDic[groupIndex] != null)
		{
			int index = money.IndexOf(chipMoney);
			UISprite chipClone = spriteChips[index];
			GameObject obj = (GameObject)GameObject.Instantiate(chipClone.gameObject);
			// The clone starts under this object before the group's AddChip receives it. Rotation
			// and scale are copied from the template because reparenting keeps world values.
			obj.transform.parent = this.transform;
			obj.transform.localRotation = chipClone.transform.localRotation;
			obj.transform.localScale = chipClone.transform.localScale;
		
			bAdd = this.groupDic[groupIndex].AddChip(obj, stackIndex, withDropAction);
		}
		
		return bAdd;
	}
	
	public bool AddChip(PokerChipsStack chipRoot, PokerChipsCommon.CHIPMONEY chipMoney, bool useGapRandom, bool withDropAction = true)
	{
		// The value is read as an index into spriteChips, matching the table indices that
		// BuildChipStackInfo casts to CHIPMONEY. Anything outside 0..4 falls back to sprite 0, so
		// index 2 uses spriteChips[2] and index 7 uses spriteChips[0].
		int spriteIndex = (int)chipMoney;
		bool bValidIndex = spriteIndex >= 0 && spriteIndex < 5;
		if ( ! bValidIndex )
			spriteIndex = 0;
		
		if ( spriteIndex == -1 )
			return false;
		
		UISprite chipClone = spriteChips[spriteIndex];
		GameObject obj = (GameObject)GameObject.Instantiate(chipClone.gameObject);
		obj.transform.parent = chipRoot.transform;
		obj.transform.localRotation = chipClone.transform.localRotation;
		obj.transform.localScale = chipClone.transform.localScale;
		
		bool bAdd = chipRoot.AddChip(obj, withDropAction);
		return bAdd;
	}

	public bool ClearChip(int groupIndex, int stackIndex)
	{
		bool bClear = false;
		if(groupIndex < 0 || groupIndex > this.stackGroupCount-1)
			return bClear;
		
		if(stackIndex < 0 || stackIndex > this.stackCountPerGroup-1)
			return bClear;

		if(this.groupDic[groupIndex] == null)
			return bClear;
		
		bClear = this.groupDic[groupIndex].ClearChips(stackIndex);
		return bClear;
	}

	/// <summary>
	/// Clones the template for a denomination the same way as the group-indexed AddChip, but
	/// returns the clone to the caller instead of stacking it.
	/// </summary>
	public GameObject GetChipObject(PokerChipsCommon.CHIPMONEY chipMoney)
	{
		int index = money.IndexOf(chipMoney);
		UISprite chipClone = spriteChips[index];
		GameObject obj = (GameObject)GameObject.Instantiate(chipClone.gameObject);
		obj.transform.parent = this.transform;
		obj.transform.localRotation = chipClone.transform.localRotation;
		obj.transform.localScale = chipClone.transform.localScale;
		return obj;
	}

	public PokerChipsStack GetChipStack(int groupIndex, int stackIndex)
	{
		if(groupIndex < 0 || groupIndex > this.stackGroupCount-1)
			return null;
		
		if(stackIndex < 0 || stackIndex > this.stackCountPerGroup-1)
			return null;

		if(this.groupDic[groupIndex] == null)
			return null;
		
		PokerChipsStack stack = this.groupDic[groupIndex].GetChipStack(stackIndex);
		return stack;
	}

	/// <summary>
	/// World position of the stack, or Vector3.zero when the indices are out of range.
	/// </summary>
	public Vector3 GetChipStackPosition(int groupIndex, int stackIndex)
	{
		PokerChipsStack stack = GetChipStack(groupIndex, stackIndex);
		if(stack == null)
			return Vector3.zero;
		return stack.transform.position;
	}

	public PokerChipsStack GetChipStackClone(Transform parent)		// 지역에서 사용될 PokerChipsStack의 복사본을 획득
	{
		// Reparenting keeps world scale in Unity, so the local scale is reset from the template
		// afterwards; a null parent places the clone under this object.
		PokerChipsStack stack = GameObject.Instantiate(stackDummy) as PokerChipsStack;
		stack.transform.parent = parent == null ? this.transform : parent;
		stack.transform.localScale = stackDummy.transform.localScale;
		return stack;
	}

	/// <summary>
	/// Returns 0 for indices outside the configured counts; otherwise the group answers for that
	/// stack.
	/// </summary>
	public float GetTopPosition(int groupIndex, int stackIndex)
	{
		if(groupIndex < 0 || groupIndex > this.stackGroupCount-1)
			return 0f;
		
		if(stackIndex < 0 || stackIndex > this.stackCountPerGroup-1)
			return 0f;
		
		if(this.groupDic[groupIndex] == null)
			return 0f;
		
		return this.groupDic[groupIndex].GetTopPosition(stackIndex);
	}

}
