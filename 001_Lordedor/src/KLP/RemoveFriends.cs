/*
 * Handles Req_RemoveFriends/Ans_RemoveFriends; Request puts the caller's list of GSN entries into
 * a ReqRemoveFriends message and hands it to the base sender.
 */
using System.Collections.Generic;
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class RemoveFriends : KLPMessageHandler<RemoveFriends>
	{

		public RemoveFriends() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_RemoveFriends;
			ansMessageType = AnsMessageType.Ans_RemoveFriends;

			base.InitHandler();
		}

		public void Request(List<GSN> gsns) {
			ReqRemoveFriends message = new ReqRemoveFriends();

			// Set Parameter
			message.Gsns = gsns;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
