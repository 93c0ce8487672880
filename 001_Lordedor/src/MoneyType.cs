/// <summary>
/// Two enums: MoneyCurrency defaults to None (0) and MoneyType to OneUnit (0).
/// </summary>
public enum MoneyCurrency
{
    None,
    Won,
    Dollar,
    Yen
}

public enum MoneyType
{
    OneUnit,
	Normal,
	FullMoney
}
