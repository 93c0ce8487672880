/*
 * Runs a dedicated thread that reads frames from a socket into one reusable buffer, each frame
 * being a four-byte length followed by that many body bytes. Read loops until the exact byte count
 * arrives. MessageDeserializeAndHandle then decodes the body into an IMessage and dispatches it
 * through MessageHandler on this same thread. Connection state comes from the shared
 * SocketConditionManager, and a peer close, a disposed socket or an oversize frame closes the
 * client with Close(false).
 */
using System.Threading;
using System.Net.Sockets;
using System;
using bridetia.KLP.Protocol;
using Thrift.Protocol;
using Thrift.Transport;

namespace KLP
{
	public class MessageReceiver
	{
        private KLPClient client = null;
        private SocketConditionManager conditionManager;
		private Thread recvThread = null;
		private object recvJoinableLock = new object();
		private bool recvJoinable = false;
		/// <summary>
		/// One 512,000-byte buffer is reused for every frame. Only its first messageLength bytes
		/// are valid for the current frame, and larger frames are refused.
		/// </summary>
		private byte[] buffer = new byte[512*1000];

        public MessageReceiver(KLPClient client, SocketConditionManager conditionManager, Socket socket)
        {
            this.client = client;
            this.conditionManager = conditionManager;
            client.Logger.Debug("ctor message receiver");
            // The thread starts inside the constructor with the socket as its argument, so
            // receiving begins before the constructor returns.
            this.recvThread = new Thread(RunReceiving);
            this.recvThread.Priority = System.Threading.ThreadPriority.Highest;
            this.recvThread.Name = "KLPMessageReceiveThread";
            this.recvThread.Start(socket);
        }

        private bool SafeRecvJoinable
        {
            get
            {
                lock(this.recvJoinableLock)
                {
                    return this.recvJoinable;
                }
            }

            set
            {
                lock(this.recvJoinableLock)
                {
                    this.recvJoinable = value;
                }
            }
        }

        /// <summary>
        /// Finalizer fallback that waits for the receive thread through Stop. Any exception is
        /// logged as a warning instead of escaping the finalizer.
        /// </summary>
        ~MessageReceiver()
        {
            try
            {
                client.Logger.Debug("dest message receiver");
                Stop();
            }
            catch (Exception e)
            {
                client.Logger.Warning("Receiver, thread join exception: " + e.ToString());
            }
        }

        public void RunReceiving(object socketObject)
        {
            // Set true only here, on thread entry. The finally below clears it whenever the inner
            // loop is left.
            SafeRecvJoinable = true;

            Socket socket = (Socket)socketObject;
            while (true)
            {
                try
                {
                    // Each pass of this inner loop reads one frame. A handled frame breaks out to
                    // the outer loop, which re-enters it for the next frame.
                    while(true)
                    {
                        try
                        {
                            // Sleep to allow for other threads to get CPU time.
                            Thread.Sleep(1);

                            // read 4 bytes, teh message length
                            byte[] length = new byte[4];
                            // Read returns false only when Receive reports zero bytes, which is
                            // handled as a close by the peer.
                            if (!Read(socket, length, 4))
                            {
                                client.Logger.Info("The socket closed by peer(host)");
                                client.Close(false);
                                return;
                            }
                            // Any complete header counts as proof of life for the condition
                            // manager.
                            conditionManager.Alive();

                            // convert teh message length to host ordering
                            Int32 messageLength = BytesConversion.GetHostInt32(length);
                            // A zero or negative length ends the thread without reading a body.
                            if (messageLength <= 0)
                            {
                                client.Logger.Error("Message length is something wrong, length =< 0");
                                return;
                            }
                            // For example, a header of 600000 exceeds the 512000-byte buffer and
                            // closes the client instead of overrunning it.
                            if (messageLength > buffer.Length)
                            {
                                client.Logger.Error("Message length is something wrong, length = " + messageLength
                                    + " exceeds buffer size " + buffer.Length);
                                client.Close(false);
                                return;
                            }
                            
                            bool result;
                            // read message
                            result = Read(socket, buffer, messageLength);
                            if (!result)
                            {
                                client.Logger.Info("The socket closed by peer(host)");
                                client.Close(false);
                                return;
                            }

                            // Counts the four header bytes plus the body, so a 100-byte body adds
                            // 104.
                            client.AddRecvPacketSize(length.Length + messageLength);

                            // deserialize
                            result = MessageDeserializeAndHandle(client, buffer, messageLength);
                            if (!result)
                            {
                                client.Logger.Error("Deserializing failed");
                                // A body that yields no message is dropped, and the next frame is
                                // read on the same connection.
                                continue;
                            }

                            break;
                        }
                        catch (SocketException e)
                        {
                            client.Logger.Trace("SocketException. error_code : " + e.SocketErrorCode 
                                + ", SocketException String: " + e.ToString());
                            // An idle or closing state ends the thread without raising an event.
                            if (conditionManager.IsIdle())
                            {
                                client.Logger.Warning("Client Library is not connected to server");
                                return;
                            }

                            if (conditionManager.IsClosing())
                            {
                                return;
                            }

                            int available = socket.Available;
                            client.Logger.Trace("Available: " + available);
                            // With nothing pending on the socket, the error is ignored and reading
                            // resumes.
                            if (available == 0)
                            {
                                continue;
                            }
                            else
                            {
                                // Only an established connection turns the error into an ErrorRecv
                                // event and a close. In every case control leaves to the outer
                                // loop.
                                if (conditionManager.IsEstablished())
                                {
                                    client.Logger.Trace(e.ToString());
                                    KLPEvent newEvent;
                                    if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorRecv, e, out newEvent))
                                    {
                                        client.PushEvent(newEvent);
                                    }
                                    client.Close(false);
                                }
                                break;
                            }
                        }
                        catch (ObjectDisposedException e)
                        {
                            client.Logger.Error(e.ToString());
                            client.Close(false);
                            return;
                        }
                        catch (Exception e)
                        {
                            // Any other exception, including one thrown while handling a message,
                            // is logged and the read loop continues.
                            client.Logger.Error(e.ToString());
                            continue;
                        }
                    }
                }
                finally
                {
                    SafeRecvJoinable = false;
                }
            }
        }

        /// <summary>
        /// Blocks until the receive thread finishes, but only while the joinable flag is set.
        /// </summary>
        public void Stop()
        {
            if (recvThread != null && SafeRecvJoinable)
            {
                recvThread.Join();
            }
        }

        /// <summary>
        /// Fills buffer[0..messageLength) by repeated Receive calls. For example, for 10 bytes, if
        /// the first call returns 4, the next asks for 6 bytes at offset 4.
        /// </summary>
        public bool Read(Socket socket, byte[] buffer, Int32 messageLength)
        {
            Int32 restLength = messageLength;
            

		    while (restLength > 0) 
            {
				try
                {
					int readBytes = socket.Receive(buffer, messageLength - restLength, restLength, SocketFlags.None);
                    if (readBytes == 0)
                    {
                        return false;
                    }
					restLength -= readBytes;

                    client.Logger.Trace("read:" + readBytes);
				}
                catch (SocketException e)
                {
                    client.Logger.Trace("SocketException. error_code : " + e.SocketErrorCode
                            + ", SocketException String: " + e.ToString());

                    // WouldBlock is retried immediately. Any other socket error propagates to
                    // RunReceiving.
                    if (e.SocketErrorCode == SocketError.WouldBlock)
                    {
                        client.Logger.Debug("timeout for Read function");
                        continue;
                    }
                    throw e;
				}
			}
            return true;
        }

        /// <summary>
        /// Decodes the first messageLength bytes of buffer and dispatches the result. It returns
        /// false only when MessageSerializer yields null, and exceptions from the decode steps
        /// reach the caller.
        /// </summary>
        public static bool MessageDeserializeAndHandle(KLPClient client, byte[] buffer, Int32 messageLength)
        {
            NetOrderStream netOrderStream = new NetOrderStream(buffer, messageLength);
            netOrderStream.Position = 0;
            // Uses the same key value that MessageSender applies on the way out.
            int deobfuscationKey = 3;
            Datagram datagram = Datagram.Deserialize(netOrderStream);
            // The transform runs in place on the datagram body. Category/type pairs accepted by
            // the exemption check are left untouched.
            if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
            {
                Obfuscation.Deobfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, deobfuscationKey);
            }
            IMessage message = MessageSerializer.Deserialize(datagram);
            if (message == null)
            {
                return false;
            }

            MessageHandler.HandleMessage(message, client);
            return true;
        }
    }
}
