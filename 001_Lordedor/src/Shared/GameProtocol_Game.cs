namespace Lordedor.Protocol
{
	/// <summary>
	/// Game 그룹 태그를 부르는 다른 이름. 번호는 Game.TAGID 에 한 번만 정의되어 있다.
	/// </summary>
	public enum GameProtocol_Game
	{
		PKHS_UP_Emoticon = (int)Game.TAGID._Emoticon_Tag
	}
}
