/*
 * Runs a dedicated thread that drains the client's outgoing message queue and writes each message
 * to either a raw Socket or a WebSocket. Each message is serialized to a Datagram, its body is
 * transformed in place unless exempt, and the result is written into a NetOrderStream. Raw sockets
 * get a four-byte length prefix patched in after serialization, while WebSocket sends carry none.
 * A null from the queue ends the thread, and so does any exception, which raises ErrorSend and
 * closes the client when the connection is established.
 */
using System.Threading;
using System.Net.Sockets;
using System;
using bridetia.KLP.Protocol;
using Thrift.Protocol;
using Thrift.Transport;
using WebSocketSharp;

namespace KLP
{
    public class MessageSender
    {
        KLPClient client = null;
        private SocketConditionManager conditionManager;
        private Thread sendThread = null;
        private bool sendJoinable = false;
        private object sendJoinableLock = new object();

        /// <summary>
        /// socket may be a Socket or a WebSocket, and RunSending picks the framing from its runtime
        /// type.
        /// </summary>
        public MessageSender(KLPClient client, SocketConditionManager conditionManager, object socket)
        {
            this.client = client;
            this.conditionManager = conditionManager;
            client.Logger.Debug("ctor messsge sender");
            this.sendThread = new Thread(RunSending);
            this.sendThread.Priority = System.Threading.ThreadPriority.Highest;
            this.sendThread.Name = "KLPMessageSendThread";
            this.sendThread.Start(socket);
        }

        private bool SafeSendJoinable
        {
            get
            {
                lock(this.sendJoinableLock)
                {
                    return this.sendJoinable;
                }
            }

            set
            {
                lock(this.sendJoinableLock)
                {
                    this.sendJoinable = value;
                }
            }
        }

        ~MessageSender()
        {
            try
            {
                client.Logger.Debug("dest message sender");
                Stop();
            }
            catch (Exception e)
            {
                client.Logger.Warning("Sender, thread join exception: " + e.ToString());
            }
        }

        public void RunSending(object socketObject)
        {
            SafeSendJoinable = true;
            bool isSocket;
            if (socketObject is Socket)
            {
                isSocket = true;
            }
            else
            {
                isSocket = false;
            }
            
            try
            {
                while (true)
                {
                    Thread.Sleep(1);
                    // A null from SafelyGetMessage ends the loop. During a graceful close, the
                    // manager is told to deactivate before the thread exits.
                    IMessage message = client.SafelyGetMessage();
                    if (message == null)
                    {
                        if (conditionManager.IsClosingGraceful())
                        {
                            conditionManager.Deactivating(false);
                        }
                        break;
                    }

                    Datagram datagram = MessageSerializer.Serialize(message);
                    // A message that fails to serialize is dropped, and sending continues.
                    if (datagram == null)
                    {
                        client.Logger.Error("Serializing failed");
                        continue;
                    }

                    NetOrderStream netOrderStream = new NetOrderStream();
                    if (isSocket)
                    {
                        // Reserves four bytes at the front for the length, which is filled in once
                        // the datagram size is known.
                        PrepareLengthFieldOfStream(netOrderStream);
                    }
                    int obfuscationKey = 3;

                    // Transforms the body in place with the same key value the receiver uses.
                    if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
                    {
                        Obfuscation.Obfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, obfuscationKey);
                    }
                    Datagram.Serialize(datagram, netOrderStream);

                    if (isSocket)
                    {
                        WriteLengthOfStream(netOrderStream);
                        // The stream Length, not the buffer size, bounds what is sent.
                        Send(socketObject as Socket, netOrderStream.GetBuffer(), (int)netOrderStream.Length);
                    }
                    else
                    {
                        Send(socketObject as WebSocket, netOrderStream.GetBuffer(), (int)netOrderStream.Length);
                    }
                    // The counted size includes the length prefix for raw sockets.
                    client.AddSentPacketSize((int)netOrderStream.Length);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the thread. Only an established connection gets an ErrorSend
                // event and a close.
                client.Logger.Trace(e.ToString());
                if (conditionManager.IsEstablished())
                {
                    KLPEvent newEvent;
                    if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorSend, e, out newEvent))
                    {
                        client.PushEvent(newEvent);
                    }
                    client.Close(false);
                }
            }
            finally
            {
                SafeSendJoinable = false;
            }
        }

        /// <summary>
        /// Writes a zero Int32 placeholder that WriteLengthOfStream later overwrites.
        /// </summary>
        private void PrepareLengthFieldOfStream(NetOrderStream stream)
        {
            Int32 dummyLength = 0;
            stream.Write(dummyLength);
        }

        private void WriteLengthOfStream(NetOrderStream stream)
        {
            // Excludes the prefix itself. A 100-byte datagram gives a 104-byte stream and a
            // written length of 100, stored at position 0 over the placeholder.
            Int32 length = (int)stream.Length - sizeof(Int32);
            stream.Position = 0;
            stream.Write(length);
        }

        public void Stop()
        {
            if (sendThread != null && SafeSendJoinable)
            {
                sendThread.Join();
            }
        }

        public void Send(Socket socketObject, byte[] buffer, Int32 messageLength)
        {
            Int32 restLength = messageLength;

            // Socket.Send may accept fewer bytes than asked, so the offset advances by what was
            // taken. A zero-byte send waits 1 ms and retries, and each pass logs the full message
            // length.
            while (restLength > 0)
            {
                int writeBytes = socketObject.Send(buffer, messageLength - restLength, restLength, SocketFlags.None);
                restLength -= writeBytes;

                if (writeBytes == 0)
                {
                    Thread.Sleep(1);
                }
                client.Logger.Trace("sent:" + messageLength);
            }
        }

        public void Send(WebSocket socketObject, byte[] buffer, Int32 messageLength)
        {
            // Copies exactly messageLength bytes because WebSocket.Send transmits the whole array
            // it is given.
            byte[] data = new byte[messageLength];
            Array.Copy(buffer, data, messageLength);
            socketObject.Send(data);
        }
    }
}
