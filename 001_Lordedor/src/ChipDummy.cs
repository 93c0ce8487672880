/*
 * Turns a money amount into stacks of chip sprites on a fixed set of dummy objects. MakeChipDummuy
 * splits the amount digit by digit into chip kinds from the ascending constChipInfo table. It then
 * breaks each kind's count into dummies of at most CountPerDummy chips and shows, hides and
 * reskins the children of chipDummyObjects to match. Awake must run first: it fills
 * chipDummyObjects from the children when none are serialized, and it records the start position
 * that ResetPostion restores.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChipDummy : MonoBehaviour {
	[SerializeField]
	private GameObject[] chipDummyObjects;
	/// <summary>
	/// Set at the end of Awake; ResetPostion checks it so that it never writes the still-zero
	/// constChipPos.
	/// </summary>
	private bool isAwake = false;

	/// <summary>
	/// One row of the chip table: the chip kind, its face value, and how many chips one dummy holds
	/// before the next dummy is used.
	/// </summary>
	private class ConstChipInfo{
		private ChipDummy.ChipKind kind;
		private long money;
		private int countPerDummy;
		public ConstChipInfo(ChipDummy.ChipKind kind, long money, int countPerDummy){
			this.kind = kind;
			this.money = money;
			this.countPerDummy = countPerDummy;
		}

		public ChipDummy.ChipKind Kind
		{
			get{return kind;}
		}

		public long Money
		{
			get{return money;}
		}

		public int CountPerDummy
		{
			get{return countPerDummy;}
		}
	}

	private enum ChipKind {
		Chip_1,
		Chip_10,
		Chip_100,
		Chip_1K,
		Chip_5K,
		Chip_1M,
		Chip_5M,
		Chip_1B,
		Chip_5B,
		Chip_1T,
		Chip_5T,
		Chip_1Q,
		Chip_5Q,
		Max,
	};

	/// <summary>
	/// Must stay sorted by ascending Money, because FindProperChip finds the last row not above an
	/// amount by comparing neighbouring rows.
	/// </summary>
	private ConstChipInfo[] constChipInfo =
	{
		new ConstChipInfo(ChipKind.Chip_1, 1, 9),
			new ConstChipInfo(ChipKind.Chip_10, 10, 9),
			new ConstChipInfo(ChipKind.Chip_100, 100, 9),
			new ConstChipInfo(ChipKind.Chip_1K, 1000, 4),
			new ConstChipInfo(ChipKind.Chip_5K, 5000, 15),
			new ConstChipInfo(ChipKind.Chip_1M, 1000000, 4),
			new ConstChipInfo(ChipKind.Chip_5M, 5000000, 15),
			new ConstChipInfo(ChipKind.Chip_1B, 1000000000, 4),
			new ConstChipInfo(ChipKind.Chip_5B, 5000000000, 15),
			new ConstChipInfo(ChipKind.Chip_1T, 1000000000000, 4),
			new ConstChipInfo(ChipKind.Chip_5T, 5000000000000, 15),
			new ConstChipInfo(ChipKind.Chip_1Q, 1000000000000000, 4),
			new ConstChipInfo(ChipKind.Chip_5Q, 5000000000000000, 15)
	};

	/// <summary>
	/// Soft cap on dummy entries; MakeChipDummuy checks it only after a whole kind is split, so the
	/// list can end above it.
	/// </summary>
	[SerializeField]
	private int constMaxChipDummyCount = 25;
	private Vector3 constChipPos = Vector3.zero;
	
	public GameObject[] ChipDummyObjects
	{
		get{return chipDummyObjects;}
	}

	public Vector3 ConstChipPos
	{
		get{return constChipPos;}
	}
	// Use this for initialization
	void Awake () {
		// Children are taken in hierarchy order, so sibling order decides which dummy shows which
		// entry.
		if(chipDummyObjects == null || chipDummyObjects.Length == 0)
		{
			int length = transform.childCount;
			chipDummyObjects = new GameObject[length];
			for(int i=0; i<transform.childCount; i++)
			{
				chipDummyObjects[i] = transform.GetChild(i).gameObject;
			}
		}
		constChipPos = transform.position;

		isAwake = true;
	}

	public void SetActive(bool value)
	{
		CommonTools.SetActive(gameObject, value);
	}

	/// <summary>
	/// Returns the row i with Money[i] &lt;= money &lt; Money[i+1], the last row for amounts at or
	/// above the top value, or -1 below the first row. For example, 7000 lies between 5000 and
	/// 1000000, which gives the Chip_5K row.
	/// </summary>
	private int FindProperChip(long money)
	{
		if(constChipInfo == null || constChipInfo.Length <= 0)
			return -1;

		if(money < constChipInfo[0].Money)
			return -1;
		for(int i=0; i<constChipInfo.Length-1; i++)
		{
			if(money >= constChipInfo[i].Money && money < constChipInfo[i+1].Money)
			{
				return i;
			}
		}
		return (constChipInfo.Length-1);
	}

	private ConstChipInfo GetChipInfo(ChipKind kind)
	{
		for(int i=0; i<constChipInfo.Length; i++)
		{
			if(constChipInfo[i].Kind == kind)
				return constChipInfo[i];
		}
		return null;
	}


	private class ChipCountPerKind
	{
		public ChipCountPerKind(){
		}

		public ChipKind Kind
		{
			get;set;
		}

		public int Count
		{
			get;set;
		}
	}
	private List<ChipCountPerKind> chipDummyList = new List<ChipCountPerKind>();
	public GameObject MakeChipDummuy(long money)
	{
		if(constChipInfo == null || constChipInfo.Length <= 0)
			return null;

		// Zero or negative amounts hide the whole object and return null, which also keeps a minus
		// sign out of the digit parsing below.
		if(money <= 0)
		{
			SetActive(false);
			return null;
		}
		SetActive(true);

		List<ChipCountPerKind> chipList = new List<ChipCountPerKind>();
		while(money >= constChipInfo[0].Money)
		{
			// Dropping the first digit leaves the lower digits, so resetMoney becomes the leading
			// digit times its power of ten: 3725 gives 3000 and leaves 725. A one-digit amount
			// leaves an empty string and is taken whole.
			string moneyString = money.ToString().Remove(0, 1);
			long resetMoney = money;
			if(moneyString.Length > 0)
			{
				resetMoney = money - long.Parse(moneyString);
			}

			money -= resetMoney;

			int findIdx = FindProperChip(resetMoney);
			if(findIdx >= 0 && findIdx < constChipInfo.Length)
			{
				ChipKind kind = constChipInfo[findIdx].Kind;
				long kindMoney = constChipInfo[findIdx].Money;
			
				int count = 0;
				if(kindMoney > 0)
				{
					// Chips of the found kind that fit go into count, and the rest goes back into
					// money. With 7000 the kind is 5K with count 1, and 2000 returns to be taken
					// next as two 1K chips.
					count = (int)(resetMoney/kindMoney);
					money += (resetMoney % kindMoney);
				}
				
				// A count for a kind already in the list is merged into that entry rather than
				// added again.
				bool isNewKind = true;
				int i=0;
				while(i < chipList.Count)
				{
					ChipCountPerKind data = chipList[i];
					if(data.Kind == kind)
					{
						data.Count += count;
						isNewKind = false;
					}
					i++;
				}
				
				if(isNewKind)
				{
					chipList.Add(new ChipCountPerKind(){Kind = kind, Count = count});
				}
			}
		}
		chipDummyList.Clear();
		for(int i=0; i<chipList.Count; i++)
		{
			ChipCountPerKind data = chipList[i];
			ConstChipInfo info = GetChipInfo(data.Kind);
			if(info == null)
				continue;
			int dataCount = data.Count;
			// Splits one kind into dummies of at most CountPerDummy chips: 20 chips of a kind with
			// 15 per dummy give entries of 15 and 5.
			while(dataCount > 0)
			{
				if(dataCount > info.CountPerDummy)
				{
					chipDummyList.Add(new ChipCountPerKind(){Kind = data.Kind, Count = info.CountPerDummy});
					dataCount -= info.CountPerDummy;
				}
				else
				{
					chipDummyList.Add(new ChipCountPerKind(){Kind = data.Kind, Count = dataCount});
					dataCount = 0;
				}
			}
			if(chipDummyList.Count >= constMaxChipDummyCount)
				break;
		}
		// Entries built last move to the front, so they fill the lowest-indexed dummy objects.
		chipDummyList.Reverse();

		if(ChipDummyObjects != null)
		{
			for(int i=0; i<chipDummyObjects.Length; i++)
			{
				// Dummy objects past the entry count, or with a zero count, fall through to
				// SetActive(false) below; continue skips that step for filled ones.
				if(i < chipDummyList.Count)
				{
					if(chipDummyList[i].Count > 0)
					{
						chipDummyObjects[i].SetActive(true);
						//1개는 바닥
						for(int j=0; j<chipDummyObjects[i].transform.childCount; j++)
						{
							GameObject obj = chipDummyObjects[i].transform.GetChild(j).gameObject;
							if(obj == null)
								continue;
							// Child 0 is the base and is always shown. Children 1..Count are the
							// chips, so an entry of 3 shows four children, and only the chips get
							// random x jitter and the kind's sprite.
							if(j <= chipDummyList[i].Count)
							{
								obj.SetActive(true);
								if(j > 0)
								{
									Vector3 pos = obj.transform.localPosition;
									pos.x = Random.Range(-1.0f, 1.0f);
									obj.transform.localPosition = pos;
									UISprite sprite = obj.GetComponent<UISprite>();
									if(sprite != null)
									{
										sprite.spriteName = GetChipSpriteName(chipDummyList[i].Kind);
									}
								}
							}
							else
							{
								obj.SetActive(false);
							}
						}
						continue;
					}
				}
				chipDummyObjects[i].SetActive(false);
			}
		}

		return gameObject;
	}

	/// <summary>
	/// Kinds with no case here return string.Empty.
	/// </summary>
	private string GetChipSpriteName(ChipKind kind)
	{
		string spriteName = string.Empty;
		switch(kind)
		{
			case ChipKind.Chip_1: spriteName = "smallchip_00"; break;
			case ChipKind.Chip_10: spriteName = "smallchip_01"; break;
			case ChipKind.Chip_100: spriteName = "smallchip_02"; break;
			case ChipKind.Chip_1K: spriteName = "smallchip_04"; break;
			case ChipKind.Chip_5K: spriteName = "smallchip_05"; break;
			case ChipKind.Chip_1M: spriteName = "smallchip_06"; break;
			case ChipKind.Chip_5M: spriteName = "smallchip_07"; break;
			case ChipKind.Chip_1B: spriteName = "smallchip_08"; break;
			case ChipKind.Chip_5B: spriteName = "smallchip_09"; break;
			case ChipKind.Chip_1T: spriteName = "smallchip_10"; break;
			case ChipKind.Chip_5T: spriteName = "smallchip_11"; break;
		}
		return spriteName;
	}

	public void ResetPostion()
	{
		if(isAwake == false)
			return;
		transform.position = constChipPos;
	}
}
