/*
 * Handles Req_UserLocations/Ans_UserLocations; Request puts the caller's list of GSN entries into
 * a ReqUserLocations message and hands it to the base sender.
 */
using System.Collections.Generic;
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class UserLocations : KLPMessageHandler<UserLocations>
	{

		public UserLocations() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_UserLocations;
			ansMessageType = AnsMessageType.Ans_UserLocations;

			base.InitHandler();
		}

		public void Request(List<GSN> gsns) {
			ReqUserLocations message = new ReqUserLocations();

			// Set Parameter
			message.Gsns = gsns;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
