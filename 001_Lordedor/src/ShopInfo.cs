using System;
using System.Collections.Generic;

public class UserClassInfo
{
	public string userClass;			// 현재 유저 클래스 이름
	public DateTime endDateTime;		// 다음달 첫날 00시
}

public class ShopInfo
{
	public DateTime serverDateTime;		// 서버 시간
	public DateTime localDateTime;		// 루나 서버에서 데이터 받을때의 유니티의 UTC시간
	public UserClassInfo userClassInfo = new UserClassInfo();
	public ShopEventInfo shopEventInfo = new ShopEventInfo();
	
	// key: product srl(앱 내부용 id) value: 정보
	public Dictionary<string, ProductInfo> saleList = new Dictionary<string, ProductInfo>();
	
	/// <summary>
	/// Estimates the current server time as serverDateTime plus the UTC time elapsed since
	/// localDateTime. Example: server 10:00, 30 minutes elapsed, end 10:20 gives false.
	/// </summary>
	public bool IsTimeSaleNow()
	{
		TimeSpan diff = DateTime.UtcNow - localDateTime; 
		return (serverDateTime + diff) <= userClassInfo.endDateTime;
	}
}
