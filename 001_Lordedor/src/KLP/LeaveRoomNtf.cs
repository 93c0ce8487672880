/*
 * Receives only the Ntf_LeaveRoom notification; request type NONE means this handler sends
 * nothing.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class LeaveRoomNtf : KLPMessageHandler<LeaveRoomNtf>
	{

		public LeaveRoomNtf() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.NONE;
			ansMessageType = AnsMessageType.Ntf_LeaveRoom;

			base.InitHandler();
		}
	}
}
# endregion
