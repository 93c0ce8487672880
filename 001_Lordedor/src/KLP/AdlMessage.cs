using System;
using System.Collections.Generic;
using System.Reflection;

namespace KLP
{
	/// <summary>
	/// One answer on its way to one registered callback. KLPConnector delivers these in the order the
	/// answers arrived; a KLPMessageMono target also holds its own undelivered ones, so that
	/// ClearAdlMessge can drop them (a callback that logs out drops what was already received for the
	/// objects it clears).
	/// </summary>
	public class AdlMessage
	{
		private readonly object target;
		private readonly MethodInfo method;
		private readonly object message;

		public AdlMessage(object target, MethodInfo method, object message)
		{
			this.target = target;
			this.method = method;
			this.message = message;
		}

		public object Target { get { return target; } }

		public bool Cancelled { get; set; }

		/// <summary>
		/// A target that Unity has destroyed is skipped. The method gets the message when it takes a
		/// parameter, nothing when it takes none.
		/// </summary>
		public void Invoke()
		{
			UnityEngine.Object unityObject = target as UnityEngine.Object;
			if (Cancelled || (target is UnityEngine.Object && unityObject == null))
			{
				return;
			}

			object[] args = method.GetParameters().Length == 0 ? null : new object[] { message };
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				UnityEngine.Debug.LogException(e.InnerException != null ? e.InnerException : e);
			}
		}

		/// <summary>
		/// The method of that name on the target's class or its bases, public or not, preferring one
		/// that takes a single parameter. Null when there is none.
		/// </summary>
		public static MethodInfo FindMethod(object target, string methodName)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			MethodInfo found = null;
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(flags))
				{
					if (method.Name != methodName || method.GetParameters().Length > 1)
						continue;
					if (method.GetParameters().Length == 1)
						return method;
					if (found == null)
						found = method;
				}
			}
			return found;
		}
	}

	/// <summary>
	/// An object that holds its undelivered answers (KLPMessageMono, KLPMessageMonoSingleton).
	/// </summary>
	public interface IAdlMessageReceiver
	{
		void AddAdlMessage(AdlMessage message);
		void RemoveAdlMessage(AdlMessage message);
	}

	/// <summary>
	/// The undelivered answers of one receiver.
	/// </summary>
	public class AdlMessageList
	{
		private readonly List<AdlMessage> messages = new List<AdlMessage>();

		public void Add(AdlMessage message)
		{
			messages.Add(message);
		}

		public void Remove(AdlMessage message)
		{
			messages.Remove(message);
		}

		public void Clear()
		{
			foreach (AdlMessage message in messages)
			{
				message.Cancelled = true;
			}
			messages.Clear();
		}
	}
}
