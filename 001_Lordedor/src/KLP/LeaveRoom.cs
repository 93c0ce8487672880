/*
 * Pairs Req_LeaveRoom with Ans_LeaveRoom; Request takes no parameters and sends a new ReqLeaveRoom
 * message with no fields set.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class LeaveRoom : KLPMessageHandler<LeaveRoom>
	{

		public LeaveRoom() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_LeaveRoom;
			ansMessageType = AnsMessageType.Ans_LeaveRoom;

			base.InitHandler();
		}

		public override void Request() 
		{
			ReqLeaveRoom message = new ReqLeaveRoom();

			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
