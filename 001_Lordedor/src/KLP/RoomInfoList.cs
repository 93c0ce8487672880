/*
 * Handles Req_RoomInfoList/Ans_RoomInfoList; Request puts the caller's list of room IDs into one
 * ReqRoomInfoList message, so several rooms are asked about at once.
 */
using System.Collections.Generic;
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class RoomInfoList : KLPMessageHandler<RoomInfoList>
	{

		public RoomInfoList() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_RoomInfoList;
			ansMessageType = AnsMessageType.Ans_RoomInfoList;

			base.InitHandler();
		}

		public void Request(List<long> roomIDs) {
			ReqRoomInfoList message = new ReqRoomInfoList();

			// Set Parameter
			message.RoomIDs = roomIDs;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
