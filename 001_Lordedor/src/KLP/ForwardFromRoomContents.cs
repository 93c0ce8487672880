namespace KLP
{
	/// <summary>
	/// Room contents from the room server: int32 group id, int32 tag, then the tag's data
	/// (GameModule.OnRcvGameMsg reads it).
	/// </summary>
	public class ForwardFromRoomContents : KLPAnswer
	{
		public override AnsMessageType MessageType { get { return AnsMessageType.Ntf_ForwardFromRoomContents; } }
		public byte[] ContentsMessage { get; set; }
	}
}
