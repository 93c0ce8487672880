/*
 * Pairs the Req_BribevelBusinessContents request with its answer type in a message handler;
 * Request fills a message with a target URL and body text and passes it to the base sender.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class BribevelBusinessContents : KLPMessageHandler<BribevelBusinessContents>
	{

		public BribevelBusinessContents() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.Req_BribevelBusinessContents;
			ansMessageType = AnsMessageType.Ans_BribevelBusinessContents;

			base.InitHandler();
		}

		public void Request(string url, string body ) {
			ReqBribevelBusinessContents message = new ReqBribevelBusinessContents();

			// Set Parameter
			message.BusineesContentsMessage = body;
			message.URL = url;


			// Default Send Request
			base.Request(message);
		}
	}
}
# endregion
