/// <summary>
/// 카지노 정의 관련 스크립트
/// </summary>

public static class CasinoDefine
{
		/// <summary>
		/// This is read on every CasinoMyInfo money format call. It is not readonly.
		/// </summary>
		public static MoneyCurrency MONEY_CURRENCY = MoneyCurrency.None;
}
