/*
 * Flat record for one sale product: per-store ids, display flags, price and reward strings, and a
 * status flag.
 */
using UnityEngine;

public class ProductInfo
{
	public string srl;
	public string name;
	public string appleID;
	public string googleID;
	public string mobirixID;
	public string winstoreID;
	public bool iosDisplay;
	public bool androidDisplay;
	public string price;
	public string priceDiscount;
	public string priceDiscountRate;
	public int msn;
	public string rewardBase;
	public string rewardTotal;
	public string rewardRate;
	public string type;
	public string option;
	public bool status;
	public string bonusType;
}
