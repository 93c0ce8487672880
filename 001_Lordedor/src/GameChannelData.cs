/*
 * Describes game channels by betting, entry and maintain money limits, slot settings and products.
 * Table, slot and recommended-game subtypes extend it, and table channels add five chip values.
 */
using System.Collections.Generic;
using Lordedor.Protocol;

public class GameChannelData
{
	public GALVELIOGameSSN gameSsn = GALVELIOGameSSN.NGSSN_LOBBY;
	public uint category = 0;
	public int serial;
	public string channelName;
	public long minBetMoney = 0L;
	public long maxBetMoney = 0L;
	public long minEntryMoney = 0L;
	public long maxEntryMoney = 0L;
	public long minMaintainMoney = 0L;
	
	public string slotType;
	public bool autoRefill = false;
	
	public long slotCat = 0L;
	public long slotState = 0L;
	public string slotEndDate;
	
	public List<ProductInfoData> productInfo;
}

public class TableGameChannelData : GameChannelData
{
	public long defaultBettingMoney = 0L;
	
	/// <summary>
	/// All five chips start at zero, so with the defaults the default bet matches index 0.
	/// </summary>
	public List<long> chips = new List<long>() { 0L, 0L, 0L, 0L, 0L };	
	
	/// <summary>
	/// Returns the first chip equal to defaultBettingMoney, or 0 when none matches, so a missing
	/// value falls back to the first chip.
	/// </summary>
	public int FindDefaultBettingChipIndex()
	{
		for (int i = 0; i < chips.Count; i++)
		{
			if (chips[i] == defaultBettingMoney)
			{
				return i;
			}
		}
		return 0;
	}
}

public class SlotChannelData : GameChannelData
{
} 

public class RecommendedGameItem : GameChannelData
{
	public string imageUrl;
	public string link;	// {package, deepLink}
}
