/*
 * Receives only the Ntf_Logout notification; request type NONE means this handler sends nothing.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class LogoutNtf : KLPMessageHandler<LogoutNtf>
	{

		public LogoutNtf() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.NONE;
			ansMessageType = AnsMessageType.Ntf_Logout;

			base.InitHandler();
		}
	}
}
# endregion
