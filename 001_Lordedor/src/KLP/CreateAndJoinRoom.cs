using KLP;
using DrareVo.Common;
using DataPool;

# region KLPEventArgs
namespace KLP
{
	public class CreateAndJoinRoom : KLPMessageHandler<CreateAndJoinRoom>
	{

		public CreateAndJoinRoom() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_CreateAndJoinRoom;
			ansMessageType = AnsMessageType.Ans_CreateAndJoinRoom;

			base.InitHandler();
		}

		/// <summary>
		/// Creates a room in the KLP category and joins it; roomOption is sent as given.
		/// </summary>
		public void Request(int categoryID, string roomOption) {
			ReqCreateAndJoinRoom message = new ReqCreateAndJoinRoom();

			// Set Parameter
			message.CategoryID = categoryID;
			// User info is serialized from MyInfo at send time.
			message.UserInfo = NmSingleton<MyInfo>.Instance.SerializeUserBaseInfoEx();
			message.RoomOption = roomOption;

			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
