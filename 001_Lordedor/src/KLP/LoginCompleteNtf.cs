/*
 * Receives the Ntf_LoginComplete notification; with request type NONE it sends nothing and adds no
 * Request.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class LoginCompleteNtf : KLPMessageHandler<LoginCompleteNtf>
	{

		public LoginCompleteNtf() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.NONE;
			ansMessageType = AnsMessageType.Ntf_LoginComplete;

			base.InitHandler();
		}
	}
}
# endregion
