using System;

/// <summary>
/// One main lobby banner with image, link, order number, display flag and active date range.
/// </summary>
public class MainLobbyBannerItemData
{
	public string  mainImageLink;
	public string  urlLink;
	public long    order_no;
	public bool    display;
	public bool    innerLink;
	
	public DateTime startDate;  // 배너 on 날짜
	public DateTime endDate;    // 배너 off 날짜
	
	public float span;			// 배너 유지 시간 3초,5초,7초
}
