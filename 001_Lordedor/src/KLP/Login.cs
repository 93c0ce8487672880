/*
 * Handles Req_Login/Ans_Login; Request sends the caller's member info buffer and membership type.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class Login : KLPMessageHandler<Login>
	{

		public Login() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_Login;
			ansMessageType = AnsMessageType.Ans_Login;

			base.InitHandler();
		}

		public void Request(Buffer memberInfo, MembershipType membershipType) {
			ReqLogin message = new ReqLogin();

			// Set Parameter
			message.MemberInfo = memberInfo;
			message.MembershipType = membershipType;
			// SSN is fixed at 222 on every login, whatever arguments are passed.
			message.SSN = 222;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
