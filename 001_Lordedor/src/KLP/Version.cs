/*
 * Handles Req_Version/Ans_Version; Request sends the client's contents client and protocol version
 * numbers.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class Version : KLPMessageHandler<Version>
	{

		public Version() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_Version;
			ansMessageType = AnsMessageType.Ans_Version;

			base.InitHandler();
		}

		public void Request(int contentsClientVersion, int contentsProtocolVersion) {
			ReqVersion message = new ReqVersion();

			// Set Parameter
			message.ContentsClientVersion = contentsClientVersion;
			message.ContentsProtocolVersion = contentsProtocolVersion;
			// SSN gets the same fixed 222 as the login request, whatever versions are passed.
			message.SSN = 222;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
