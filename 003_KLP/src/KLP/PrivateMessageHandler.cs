/*
 * Acts on control messages the client handles itself instead of surfacing them as events. A login
 * answer reconnects to the given address, Ping refreshes liveness with the server timestamp, and
 * ClientLogLevel changes the logger.
 */
using System;
using bridetia.KLP.Protocol;
using KLPCommon;
namespace KLP
{
	public static class PrivateMessageHandler
	{
        public static void HandlePrivateMessage(IMessage message, KLPClient client)
        {
            Type privateMessageType = message.GetType();
            // AnsLogin is matched by exact runtime type before the cast below, so it need not
            // implement IPrivateMessage.
            if (typeof(AnsLogin) == privateMessageType)
            {
                AnsLogin al = (AnsLogin)message;
                client.Reconnect(al.ip, al.port);
            }
            else
            {
                // Any other message must implement IPrivateMessage, or the cast throws.
                IPrivateMessage privateMessage = (IPrivateMessage)message;
                PrivateMessageType pmt = privateMessage.MessageType;
                switch (pmt)
                {
                    case PrivateMessageType.Ping:
                        Ping ping = (Ping)privateMessage;
                        client.SocketConditionManager.NotifyAliveToServer(ping.TimeStamp);
                        break;
                    case PrivateMessageType.ClientLogLevel:
                        ClientLogLevel clientLogLevel = (ClientLogLevel)privateMessage;
                        client.SetLogger(clientLogLevel.logLevelString);
                        break;
                    // Pong, ForwardMessage and unknown types are accepted and ignored.
                    case PrivateMessageType.Pong:
                    case PrivateMessageType.ForwardMessage:
                        break;
                    default:
                        break;
                }
            }
        }
	}
}
