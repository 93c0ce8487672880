/*
 * Handles Req_RandomJoinRoom/Ans_RandomJoinRoom; Request sends a category, search condition, room
 * option and auto-create flag together with the local user's serialized info.
 */
using KLP;
using DrareVo.Common;
using DataPool;

# region KLPEventArgs
namespace KLP
{
	public class RandomJoinRoom : KLPMessageHandler<RandomJoinRoom>
	{

		public RandomJoinRoom() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_RandomJoinRoom;
			ansMessageType = AnsMessageType.Ans_RandomJoinRoom;

			base.InitHandler();
		}

		public void Request(int categoryID, string searchCondition, string roomOption, bool autoCreate) {
			ReqRandomJoinRoom message = new ReqRandomJoinRoom();

			// Set Parameter
			message.CategoryID = categoryID;
			// Taken from the MyInfo singleton at each call, so the current user state goes with
			// the request.
			message.UserInfo = NmSingleton<MyInfo>.Instance.SerializeUserBaseInfoEx();
			message.SearchCondition = searchCondition;
			message.RoomOption = roomOption;
			message.AutoCreate = autoCreate;

			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
