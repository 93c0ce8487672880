/*
 * Converts between the CHIPMONEY denominations and their money values, and splits an amount into
 * chips. BuildChipStackInfo does a greedy split over an ascending value table and is what
 * PokerChips.CreateChipStack calls; the remaining helpers work on lists of CHIPMONEY.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PokerChipsCommon : MonoBehaviour {
	public enum CHIPMONEY
	{
		Chip_NONE = 0,
		Chip_1 = 0x100,
		Chip_10 = 0x101,
		Chip_50 = 0x501,
		Chip_100 = 0x102,
		Chip_1K = 0x103,
		Chip_5K = 0x503,
		Chip_10K = 0x104,
		Chip_50K = 0x504,
		Chip_100K = 0x105,
		Chip_500K = 0x505,
		Chip_1M = 0x106,
		Chip_5M = 0x506,
		Chip_10M = 0x107,
		Chip_50M = 0x507,
		Chip_100M = 0x108,
	};

	
	/// <summary>
	/// Chip_NONE and any unlisted value give 0; LongToChipMoney reverses this for the listed
	/// amounts.
	/// </summary>
	public static long ChipMoneyToLong(CHIPMONEY money)
	{
		long ret = 0;
		switch(money)
		{
			case CHIPMONEY.Chip_1:
				ret = 1;
				break;
			case CHIPMONEY.Chip_10:
				ret = 10;
				break;
			case CHIPMONEY.Chip_50:
				ret = 50;
				break;
			case CHIPMONEY.Chip_100:
				ret = 100;
				break;
			case CHIPMONEY.Chip_1K:
				ret = 1000;
				break;
			case CHIPMONEY.Chip_5K:
				ret = 5000;
				break;
			case CHIPMONEY.Chip_10K:
				ret = 10000;
				break;
			case CHIPMONEY.Chip_50K:
				ret = 50000;
				break;
			case CHIPMONEY.Chip_100K:
				ret = 100000;
				break;
			case CHIPMONEY.Chip_500K:
				ret = 500000;
				break;
			case CHIPMONEY.Chip_1M:
				ret = 1000000;
				break;
			case CHIPMONEY.Chip_5M:
				ret = 5000000;
				break;
			case CHIPMONEY.Chip_10M:
				ret = 10000000;
				break;
			case CHIPMONEY.Chip_50M:
				ret = 50000000;
				break;
			case CHIPMONEY.Chip_100M:
				ret = 100000000;
				break;
		}
		return ret;
	}


	public static CHIPMONEY LongToChipMoney(long money)
	{
		CHIPMONEY chipMoney = CHIPMONEY.Chip_NONE;
		switch(money)
		{
			case 1:
				chipMoney = CHIPMONEY.Chip_1;
				break;
			case 10:
				chipMoney = CHIPMONEY.Chip_10;
				break;
			case 50:
				chipMoney = CHIPMONEY.Chip_50;
				break;
			case 100:
				chipMoney = CHIPMONEY.Chip_100;
				break;
			case 1000:
				chipMoney = CHIPMONEY.Chip_1K;
				break;
			case 5000:
				chipMoney = CHIPMONEY.Chip_5K;
				break;
			case 10000:
				chipMoney = CHIPMONEY.Chip_10K;
				break;
			case 50000:
				chipMoney = CHIPMONEY.Chip_50K;
				break;
			case 100000:
				chipMoney = CHIPMONEY.Chip_100K;
				break;
			case 500000:
				chipMoney = CHIPMONEY.Chip_500K;
				break;
			case 1000000:
				chipMoney = CHIPMONEY.Chip_1M;
				break;
			case 5000000:
				chipMoney = CHIPMONEY.Chip_5M;
				break;
			case 10000000:
				chipMoney = CHIPMONEY.Chip_10M;
				break;
			case 50000000:
				chipMoney = CHIPMONEY.Chip_50M;
				break;
			case 100000000:
				chipMoney = CHIPMONEY.Chip_100M;
				break;
		}
		return chipMoney;
	}
	
	/// <summary>
	/// Repeatedly takes the largest table entry not above money, so the table must be ascending and
	/// non-empty. With table {1, 10, 100} and 215 it takes 100, 100, 10, then five 1s, for eight
	/// entries. Each entry is the table index cast to CHIPMONEY, not a denomination value. maxCount
	/// can stop the split early and leave the rest unshown, and a positive amount below the
	/// smallest entry yields a single Chip_NONE.
	/// </summary>
	public static List<CHIPMONEY> BuildChipStackInfo(List<long> chipMoneyTable, List<CHIPMONEY> chips, long money, int maxCount)
	{
		List<CHIPMONEY> ret = new List<CHIPMONEY>();
		long minUsingChipMoney = chipMoneyTable[0];

		int n = 0;
		while ( money >= minUsingChipMoney && n < maxCount )
		{
			int index = FindProperChipMoneyIndex(chipMoneyTable, money);

			CHIPMONEY chipMoney = (CHIPMONEY)index;
			ret.Add(chipMoney);

			money -= chipMoneyTable[index];
			n++;
		}

		if ( money > 0 && ret.Count == 0 )
			ret.Add(CHIPMONEY.Chip_NONE);

		return ret;
	}

	private static int FindProperChipMoneyIndex(List<long> chipMoneyTable, long money)
	{
		for (int i = chipMoneyTable.Count-1;i >= 0; --i)
		{
			if (money >= chipMoneyTable[i])
				return i;
		}
		// Reached only when money is below every entry, which the loop in BuildChipStackInfo rules
		// out.
		return 0;
	}
	
	public static long GetMinChipMoney(List<CHIPMONEY> chips)
	{
		if(chips == null)
			return 0;

		long minValue = 0;
		for(int i=0; i<chips.Count; i++)
		{
			// Zero values such as Chip_NONE before the first real chip are replaced rather than
			// kept as the minimum; null or empty lists give 0.
			if(minValue <= 0)
			{
				minValue = ChipMoneyToLong(chips[i]);
			}
			else
			{
				minValue = Math.Min(minValue, ChipMoneyToLong(chips[i]));
			}
		}
		return minValue;
	}
	
	public static CHIPMONEY FindProperChipMoney(List<CHIPMONEY> chips, long money)
	{
		if(chips == null)
		{
			return CHIPMONEY.Chip_NONE;
		}
		// Scans from the end, so for an ascending list the result is the largest chip not above
		// money.
		for(int i=chips.Count-1; i>=0; i--)
		{
			if(money >= ChipMoneyToLong(chips[i]))
			{
				return chips[i];
			}
		}
		return CHIPMONEY.Chip_NONE;
	}
}
