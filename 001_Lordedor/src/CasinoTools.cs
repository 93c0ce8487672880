using DataPool;

/// <summary>
/// 카지노 전용 공용 함수, 매크로 정의 관련 스크립트
/// </summary>

public static class CasinoTools
{
	/// <summary>
	/// 게임 머니
	/// </summary>
	public static long GameMoney
	{
		get
		{
			return MyInfo.Instance.PokerMoney;
		}

		set
		{
			// Both MyInfo.PokerMoney and GameDefine.MyMoney receive the same value.
			MyInfo.Instance.PokerMoney = value;
			GameDefine.MyMoney = value;
		}
	}
}
