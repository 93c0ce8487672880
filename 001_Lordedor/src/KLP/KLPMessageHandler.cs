using System.Collections.Generic;
using System.Reflection;
using DrareVo.Common;

namespace KLP
{
	/// <summary>
	/// What KLPConnector hands an answer to: the handler registered for its type.
	/// </summary>
	public interface IKLPAnswerHandler
	{
		void HandleAnswer(IAnswer answer, KLPConnector connector);
	}

	/// <summary>
	/// One request type and the answer type that comes back for it. A subclass sets both in
	/// InitHandler and then calls base.InitHandler, which registers the handler with KLPConnector;
	/// the singleton does this when it is first used. Objects register callbacks by method name
	/// (private methods too); each answer is given to every registered callback, in the order they
	/// were added.
	/// </summary>
	public class KLPMessageHandler<T> : NmSingleton<T>, IKLPAnswerHandler
	{
		protected ReqMessageType reqMessageType = ReqMessageType.NONE;
		protected AnsMessageType ansMessageType = AnsMessageType.NONE;

		private class AnswerCallback
		{
			public object Target;
			public string MethodName;
			public MethodInfo Method;
		}

		private readonly List<AnswerCallback> callbacks = new List<AnswerCallback>();

		public ReqMessageType RequestType { get { return reqMessageType; } }

		public AnsMessageType AnswerType { get { return ansMessageType; } }

		protected override void OnCreateInstance()
		{
			InitHandler();
		}

		public virtual void InitHandler()
		{
			if (ansMessageType != AnsMessageType.NONE)
			{
				NmSingleton<KLPConnector>.Instance.AddAnswerHandler(ansMessageType, this);
			}
		}

		/// <summary>
		/// Sends the request type that carries no parameters.
		/// </summary>
		public virtual void Request()
		{
			IRequest message = RequestMessageConverter.CreateRequest(reqMessageType);
			if (message == null)
			{
				UnityEngine.Debug.LogError("[KLP] " + GetType().Name + " has no parameterless request");
				return;
			}
			Request(message);
		}

		/// <summary>
		/// False when the connection could not take it (not connected).
		/// </summary>
		protected bool Request(IRequest message)
		{
			return NmSingleton<KLPConnector>.Instance.Send(message);
		}

		/// <summary>
		/// The same target and method name are registered once. A name the target does not have is
		/// reported and ignored.
		/// </summary>
		public void AddAnswerCallback(object target, string methodName)
		{
			if (target == null || string.IsNullOrEmpty(methodName))
				return;

			if (FindCallback(target, methodName) >= 0)
				return;

			MethodInfo method = AdlMessage.FindMethod(target, methodName);
			if (method == null)
			{
				UnityEngine.Debug.LogError("[KLP] " + target.GetType().Name + " has no method " + methodName);
				return;
			}

			AnswerCallback callback = new AnswerCallback();
			callback.Target = target;
			callback.MethodName = methodName;
			callback.Method = method;
			callbacks.Add(callback);
		}

		public void RemoveAnswerCallback(object target, string methodName)
		{
			int index = FindCallback(target, methodName);
			if (index >= 0)
			{
				callbacks.RemoveAt(index);
			}
		}

		private int FindCallback(object target, string methodName)
		{
			for (int i = 0; i < callbacks.Count; i++)
			{
				if (ReferenceEquals(callbacks[i].Target, target) && callbacks[i].MethodName == methodName)
					return i;
			}
			return -1;
		}

		public void HandleAnswer(IAnswer answer, KLPConnector connector)
		{
			foreach (AnswerCallback callback in callbacks.ToArray())
			{
				connector.Deliver(new AdlMessage(callback.Target, callback.Method, answer));
			}
		}
	}
}
