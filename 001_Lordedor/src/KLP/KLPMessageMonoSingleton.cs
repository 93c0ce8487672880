using UnityEngine;
using DrareVo.Common;

namespace KLP
{
	/// <summary>
	/// KLPMessageMono as a NmSingletonMono: one object of T, found in the scene or made on first use.
	/// An instance that a scene made itself becomes the singleton in Awake unless one exists already.
	/// </summary>
	public class KLPMessageMonoSingleton<T> : NmSingletonMono<T>, IAdlMessageReceiver where T : MonoBehaviour
	{
		private readonly AdlMessageList adlMessages = new AdlMessageList();

		protected virtual void Awake()
		{
			if (instance == null)
			{
				instance = this as T;
			}
		}

		protected override void OnDestroy()
		{
			ClearAdlMessge();
			if (ReferenceEquals(instance, this))
			{
				base.OnDestroy();
			}
		}

		/// <summary>
		/// Drops the answers received for this object and not yet handed to its callbacks.
		/// </summary>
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
