using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DrareVo.Common;
using DataPool;

namespace KLP
{
	/// <summary>
	/// Receives every event of the connection: the type (CONNECT_SUCCESS, CONNECT_FAILED, ...) and the
	/// event itself.
	/// </summary>
	public delegate void KLPEventHandler(KLPEventType type, IKLPEvent klpEvent);

	/// <summary>
	/// The application's gateway connection. Connect opens it to the host and port in NSAPInfo. Once
	/// connected, a KLPConnectorPump object takes the client's events every frame, on the main
	/// thread: each goes to the handler set with SetKLPEventHandler, each answer to the
	/// KLPMessageHandler registered for its type, and a disconnection to the method given to
	/// DisconnectHandler.
	/// </summary>
	public class KLPConnector : NmSingleton<KLPConnector>
	{
		/// <summary>
		/// Most events taken in one frame; the rest wait for the next.
		/// </summary>
		private const int MaxEventsPerFrame = 100;

		private IKLPClient client;
		private KLPEventHandler eventHandler;
		private AdlMessage disconnectCallback;
		private readonly Dictionary<AnsMessageType, IKLPAnswerHandler> answerHandlers = new Dictionary<AnsMessageType, IKLPAnswerHandler>();
		private readonly Queue<IKLPEvent> connectorEvents = new Queue<IKLPEvent>();
		private readonly Queue<AdlMessage> deliveries = new Queue<AdlMessage>();
		private KLPConnectorPump pump;
		private string connectingHost = string.Empty;
		private int connectingPort;

		public bool IsConnected
		{
			get { return client != null && client.SocketConditionManager.IsEstablished(); }
		}

		public IKLPClient Client
		{
			get { return client; }
		}

		/// <summary>
		/// Connects to NSAPInfo's host and port, with NSAPInfo's timeout (milliseconds). The result
		/// arrives as a CONNECT_SUCCESS or CONNECT_FAILED event; a connect that cannot even start is
		/// reported as CONNECT_FAILED too.
		/// </summary>
		public void Connect()
		{
			if (client == null)
			{
				client = KLPClient.CreateClient();
				Dictionary<KLPLibraryOptionKeys, double> options = new Dictionary<KLPLibraryOptionKeys, double>();
				options[KLPLibraryOptionKeys.KeepAliveTimeOut] = KLPCommon.KeepAlive.TimeOutSeconds;
				client.SetOptions(options);
			}
			EnsurePump();

			connectingHost = NSAPInfo.Instance.host;
			connectingPort = NSAPInfo.Instance.port;
			if (NSAPInfo.Instance.timeout > 0)
			{
				client.ConfigConnectionTimeOutSeconds = NSAPInfo.Instance.timeout / 1000f;
			}

			bool started = !string.IsNullOrEmpty(connectingHost) && client.Connect(connectingHost, connectingPort);
			if (!started)
			{
				KLPEvent failed;
				if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorConnect, new System.Exception("cannot connect to " + connectingHost + ":" + connectingPort), out failed))
				{
					connectorEvents.Enqueue(failed);
				}
			}
		}

		/// <summary>
		/// Closes at once; what is still queued to send is dropped. A close the application asks for
		/// calls the method set by DisconnectHandler now, in the state it closed in, as a close of a
		/// connection already lost does; the Disconnected event that follows finds none.
		/// </summary>
		public void Close()
		{
			if (client != null)
			{
				client.Close(false);
			}
			if (disconnectCallback != null)
			{
				AdlMessage callback = disconnectCallback;
				disconnectCallback = null;
				callback.Invoke();
			}
		}

		public void Pause(double pingAliveSeconds)
		{
			if (client != null)
			{
				client.Pause(pingAliveSeconds);
			}
		}

		/// <summary>
		/// While paused the frames may stop, so events are also handed to callback on the network
		/// thread until Resume.
		/// </summary>
		public void Pause(double pingAliveSeconds, KLPEventCallback callback)
		{
			if (client != null)
			{
				client.Pause(pingAliveSeconds, callback);
			}
		}

		public void Resume()
		{
			if (client != null)
			{
				client.Resume();
			}
		}

		/// <summary>
		/// Null removes the handler, and with it the method set by DisconnectHandler: an object that
		/// goes away clears both before closing.
		/// </summary>
		public void SetKLPEventHandler(KLPEventHandler handler)
		{
			eventHandler = handler;
			if (handler == null)
			{
				disconnectCallback = null;
			}
		}

		/// <summary>
		/// The method of that name on target is called once, at the next disconnection.
		/// </summary>
		public void DisconnectHandler(object target, string methodName)
		{
			MethodInfo method = target != null ? AdlMessage.FindMethod(target, methodName) : null;
			if (method == null)
			{
				Debug.LogError("[KLP] DisconnectHandler: no method " + methodName);
				disconnectCallback = null;
				return;
			}
			disconnectCallback = new AdlMessage(target, method, null);
		}

		/// <summary>
		/// Queues the request; false when not connected.
		/// </summary>
		public bool Send(IRequest request)
		{
			if (client == null || request == null)
			{
				return false;
			}
			request.Key = new RequestKey(client.GetNextSequence());
			return client.Send(request);
		}

		public void AddAnswerHandler(AnsMessageType type, IKLPAnswerHandler handler)
		{
			answerHandlers[type] = handler;
		}

		/// <summary>
		/// Queues one delivery of an answer; it is made after the handler that queued it returns.
		/// </summary>
		public void Deliver(AdlMessage message)
		{
			IAdlMessageReceiver receiver = message.Target as IAdlMessageReceiver;
			if (receiver != null)
			{
				receiver.AddAdlMessage(message);
			}
			deliveries.Enqueue(message);
		}

		/// <summary>
		/// Called every frame by KLPConnectorPump.
		/// </summary>
		public void Update()
		{
			int taken = 0;
			while (connectorEvents.Count > 0 && taken < MaxEventsPerFrame)
			{
				Dispatch(connectorEvents.Dequeue());
				taken++;
			}

			while (client != null && taken < MaxEventsPerFrame)
			{
				IKLPEvent klpEvent = client.PopEvent();
				if (klpEvent == null)
					break;
				Dispatch(klpEvent);
				taken++;
			}
		}

		private void Dispatch(IKLPEvent klpEvent)
		{
			switch (klpEvent.EventType)
			{
				case KLPEventType.Connected:
					ClientInfo.Instance.RecordSuccessHostPort("success_gameserver_hostport", connectingHost, connectingPort);
					break;
				case KLPEventType.ErrorConnect:
					// The next try goes to the next server of the list.
					ClientInfo.Instance.indexConnectionNSAP = (ClientInfo.Instance.indexConnectionNSAP + 1) % Mathf.Max(1, ClientInfo.Instance.ConnectionNSAPCount());
					break;
			}

			if (eventHandler != null)
			{
				eventHandler(klpEvent.EventType, klpEvent);
			}

			if (klpEvent.EventType == KLPEventType.RecvMessage && klpEvent.Message != null)
			{
				IKLPAnswerHandler handler;
				if (answerHandlers.TryGetValue(klpEvent.Message.MessageType, out handler))
				{
					handler.HandleAnswer(klpEvent.Message, this);
				}
			}
			else if (klpEvent.EventType == KLPEventType.Disconnected && disconnectCallback != null)
			{
				AdlMessage callback = disconnectCallback;
				disconnectCallback = null;
				Deliver(callback);
			}

			FlushDeliveries();
		}

		private void FlushDeliveries()
		{
			while (deliveries.Count > 0)
			{
				AdlMessage message = deliveries.Dequeue();
				IAdlMessageReceiver receiver = message.Target as IAdlMessageReceiver;
				if (receiver != null)
				{
					receiver.RemoveAdlMessage(message);
				}
				message.Invoke();
			}
		}

		private void EnsurePump()
		{
			if (pump == null)
			{
				GameObject go = new GameObject("KLPConnector");
				Object.DontDestroyOnLoad(go);
				pump = go.AddComponent<KLPConnectorPump>();
			}
		}
	}
}
