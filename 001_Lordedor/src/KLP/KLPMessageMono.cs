using UnityEngine;

namespace KLP
{
	/// <summary>
	/// Base of a scene object that registers KLP answer callbacks. Answers received for it and not yet
	/// delivered are dropped by ClearAdlMessge, and when it is destroyed.
	/// </summary>
	public class KLPMessageMono : MonoBehaviour, IAdlMessageReceiver
	{
		private readonly AdlMessageList adlMessages = new AdlMessageList();

		protected virtual void OnDestroy()
		{
			ClearAdlMessge();
		}

		public void ClearAdlMessge()
		{
			adlMessages.Clear();
		}

		void IAdlMessageReceiver.AddAdlMessage(AdlMessage message)
		{
			adlMessages.Add(message);
		}

		void IAdlMessageReceiver.RemoveAdlMessage(AdlMessage message)
		{
			adlMessages.Remove(message);
		}
	}
}
