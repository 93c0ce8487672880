/*
 * Pairs Req_Logout with Ans_Logout; Request takes no parameters and sends a new ReqLogout message
 * with no fields set.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class Logout : KLPMessageHandler<Logout>
	{

		public Logout() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_Logout;
			ansMessageType = AnsMessageType.Ans_Logout;

			base.InitHandler();
		}

		public override void Request() 
		{
			ReqLogout message = new ReqLogout();

			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
