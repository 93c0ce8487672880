/*
 * Handles Req_SearchRoom/Ans_SearchRoom; Request sends a CategoryID, the maxRoomCount value and a
 * search condition string.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class SearchRoom : KLPMessageHandler<SearchRoom>
	{

		public SearchRoom() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_SearchRoom;
			ansMessageType = AnsMessageType.Ans_SearchRoom;

			base.InitHandler();
		}

		public void Request(CategoryID categoryID, int maxRoomCount, string searchCondition) {
			ReqSearchRoom message = new ReqSearchRoom();

			// Set Parameter
			message.CategoryID = categoryID;
			// Passed through unchecked; zero or negative values reach the message as given.
			message.MaxRoomCount = maxRoomCount;
			message.SearchCondition = searchCondition;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
