/*
 * Receives only the Ntf_Notice notification; request type NONE means this handler sends nothing.
 */
using KLP;

# region KLPEventArgs
namespace KLP
{
	public class NoticeNtf : KLPMessageHandler<NoticeNtf>
	{

		public NoticeNtf() :base() { }

		public override void InitHandler() 
		{
			reqMessageType = ReqMessageType.NONE;
			ansMessageType = AnsMessageType.Ntf_Notice;

			base.InitHandler();
		}
	}
}
# endregion
