/*
 * Shop product data: each ProductInfoData holds store ids, pricing, display fields and a list of
 * ProductEffectData entries. ProductEndData keeps its notice and end dates as strings, alongside
 * two status flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductEndData
{
	public string noticeStartDateStr;
	public string productEndDateStr;
	public bool isNoticeStart = false;
	/// <summary>
	/// Starts true, so a product counts as ended until something sets it false.
	/// </summary>
	public bool isProductEnd = true;
}

public class ProductEffectData
{
	public int    effect_id;
	public int    effect_period;
	public int    effect_count;
	public int    effect_ref_value_1;
	public string effect_ref_value_2;
	
	public string effect_type;
	public string effect_name;
	public string effect_desc;
}

public class ProductInfoData
{
	public int    product_id;
	public string product_store_id;
	public string product_name;
	public string product_effect;
	public string product_period;
	public string product_desc;
	public int    product_price;
	public string product_label;
	public string product_image;
	public string member_type;
	public string store_type;
	public string store_code;
	public string reg_date;
	public int    product_price_disp;
	
	public List<ProductEffectData> effects;
}
