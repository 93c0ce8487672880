using KLP;

# region KLPEventArgs
namespace KLP
{
	/// <summary>
	/// Room traffic: the request carries GameNetwork's bytes to the room server, and what the room
	/// sends back arrives as ForwardFromRoomContents.
	/// </summary>
	public class ForwardRoomContents : KLPMessageHandler<ForwardRoomContents>
	{

		public ForwardRoomContents() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_ForwardRoomContents;
			ansMessageType = AnsMessageType.Ntf_ForwardFromRoomContents;

			base.InitHandler();
		}

		public void Request(byte[] contentsMessage) {
			ReqForwardRoomContents message = new ReqForwardRoomContents();

			// Set Parameter
			message.ContentsMessage = contentsMessage;

			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
