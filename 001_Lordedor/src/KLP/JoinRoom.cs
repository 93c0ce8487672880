/*
 * Handles the Reqp_JoinRoom/Ansp_JoinRoom pair; Request sends a room ID plus the local user's
 * serialized info.
 */
using KLP;
using DrareVo.Common;
using DataPool;

# region KLPEventArgs
namespace KLP
{
	public class JoinRoom : KLPMessageHandler<JoinRoom>
	{

		public JoinRoom() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Reqp_JoinRoom;
			ansMessageType = AnsMessageType.Ansp_JoinRoom;

			base.InitHandler();
		}

		public void Request(long roomID) {
			ReqJoinRoom message = new ReqJoinRoom();

			// Set Parameter
			message.RoomID = roomID;
			// Read from the MyInfo singleton at each call, so it carries the user's current state.
			message.UserInfo = NmSingleton<MyInfo>.Instance.SerializeUserBaseInfoEx();


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
