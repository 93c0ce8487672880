using UnityEngine;

namespace SelleDor.Unity
{
	sealed partial class PPPlugController
	{
		/// <summary>
		/// Asks the native side to send a push message to the given members. The answer comes back
		/// through the registered callback like every other request.
		/// </summary>
		private static void pushPublish(string[] memberIds, string message, PPEventHandler callback)
		{
			ppFacade.Call("pushPublish", registerCallback(callback), memberIds, message);
		}
	}
}
