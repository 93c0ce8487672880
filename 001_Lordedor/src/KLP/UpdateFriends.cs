/*
 * Handles Req_UpdateFriends/Ans_UpdateFriends; Request puts the caller's list of GSN entries into
 * a ReqUpdateFriends message and hands it to the base sender.
 */
using System.Collections.Generic;
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class UpdateFriends : KLPMessageHandler<UpdateFriends>
	{

		public UpdateFriends() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_UpdateFriends;
			ansMessageType = AnsMessageType.Ans_UpdateFriends;

			base.InitHandler();
		}

		public void Request(List<GSN> gsns) {
			ReqUpdateFriends message = new ReqUpdateFriends();

			// Set Parameter
			message.Gsns = gsns;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
