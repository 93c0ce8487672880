/*
 * Handles the Ntf_BribevelBusinessContents notification; its request type is NONE, and it defines
 * no Request of its own.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class BribevelBusinessContentsNtf : KLPMessageHandler<BribevelBusinessContentsNtf>
	{

		public BribevelBusinessContentsNtf() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.NONE;
			ansMessageType = AnsMessageType.Ntf_BribevelBusinessContents;

			base.InitHandler();
		}
	}
}
# endregion
