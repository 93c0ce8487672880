/*
 * Pairs Req_FriendLocations with Ans_FriendLocations; Request takes no parameters and sends a new
 * ReqFriendLocations message with no fields set.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class FriendLocations : KLPMessageHandler<FriendLocations>
	{

		public FriendLocations() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_FriendLocations;
			ansMessageType = AnsMessageType.Ans_FriendLocations;

			base.InitHandler();
		}

		public override void Request() 
		{
			ReqFriendLocations message = new ReqFriendLocations();

			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
