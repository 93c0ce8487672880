using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DataPool;
using DrareVo.Common;
using KLP;
using KLPCommon;
using UnityEngine;
using Xunit;
using P = bridetia.klp.protocol;

namespace Game.Tests
{
    /// <summary>Registered with the login handlers as Sequence registers itself.</summary>
    public class LoginListener : MonoBehaviour
    {
        public readonly List<IAnswer> Got = new List<IAnswer>();
        /// <summary>
        /// These names must match the strings passed to AddAnswerCallback.
        /// </summary>
        void OnLogin(IAnswer answer) { Got.Add(answer); }
        void OnLoginCompleteNtf(IAnswer answer) { Got.Add(answer); }
    }

    public class KlpTests
    {
        /// <summary>
        /// Pumps engine frames every 5 ms until done() holds. Returns false when ms elapses first.
        /// </summary>
        static bool RunUntil(Func<bool> done, int ms = 10000)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(5))
            {
                EngineHost.Frame();
                if (done())
                    return true;
            }
            return false;
        }

        [Fact]
        public void LoginThroughTheHandlersAndASecondLoginIsDuplicated()
        {
            var server = new Server.GameServer();
            // Port 0 lets the system pick a free port, which is then read back from server.Port.
            server.Start(0);
            IKLPClient second = null;
            LoginListener listener = null;
            // The connector is a process-wide singleton, so finally must leave it closed and
            // without a handler.
            KLPConnector connector = NmSingleton<KLPConnector>.Instance;
            using (new EngineScope())
            {
                try
                {
                    NSAPInfo.Instance.host = "127.0.0.1";
                    NSAPInfo.Instance.port = server.Port;
                    NSAPInfo.Instance.timeout = 3000;
                    listener = new GameObject("listener").AddComponent<LoginListener>();
                    NmSingleton<Login>.Instance.AddAnswerCallback(listener, "OnLogin");
                    NmSingleton<LoginCompleteNtf>.Instance.AddAnswerCallback(listener, "OnLoginCompleteNtf");
                    // The login request is sent only once the connection has succeeded.
                    connector.SetKLPEventHandler((type, e) =>
                    {
                        if (type == KLPEventType.CONNECT_SUCCESS)
                            NmSingleton<Login>.Instance.Request("12345", MembershipType.kDefault);
                    });

                    connector.Connect();
                    // Expected in this order: the login answer, then the login-complete notice.
                    Assert.True(RunUntil(() => listener.Got.Count == 2));
                    var login = Assert.IsType<AnsLogin>(listener.Got[0]);
                    Assert.Equal(ErrorCode.ERR_OK, login.Result.Code);
                    Assert.False(Assert.IsType<NtfLoginComplete>(listener.Got[1]).IsAttached);
                    Assert.True(connector.IsConnected);

                    // A second client logging in with the same member info "12345" while the first
                    // is still connected.
                    second = KLPClient.CreateClient();
                    second.Connect("127.0.0.1", server.Port);
                    var request = new ReqLogin { SSN = 222, MembershipType = MembershipType.kDefault, MemberInfo = "12345" };
                    IKLPEvent answer = null;
                    // Polls for about five seconds. If nothing arrives, answer stays null and the
                    // assert below fails.
                    for (int i = 0; i < 500 && answer == null; i++)
                    {
                        IKLPEvent e = second.PopEvent();
                        if (e != null && e.EventType == KLPEventType.CONNECT_SUCCESS)
                            second.Send(request);
                        else if (e != null && e.EventType == KLPEventType.RecvMessage)
                            answer = e;
                        Thread.Sleep(10);
                    }
                    Assert.Equal(ErrorCode.ERR_DUPLICATED, Assert.IsType<AnsLogin>(answer.Message).Result.Code);
                }
                finally
                {
                    NmSingleton<Login>.Instance.RemoveAnswerCallback(listener, "OnLogin");
                    NmSingleton<LoginCompleteNtf>.Instance.RemoveAnswerCallback(listener, "OnLoginCompleteNtf");
                    // The connection's last event is taken here, not by the next user of the connector.
                    bool closed = !connector.IsConnected;
                    // closed starts true when the connector is already down, since no Disconnected
                    // event would come.
                    connector.SetKLPEventHandler((type, e) => closed |= type == KLPEventType.Disconnected);
                    connector.Close();
                    RunUntil(() => closed, 3000);
                    // The handler is cleared so this test's closure does not run for later users.
                    connector.SetKLPEventHandler(null);
                    if (second != null)
                        second.Close(false);
                    server.Stop();
                }
            }
        }

        [Fact]
        public void DatagramFrameAndForwardWrappingReadBackAsSent()
        {
            byte[] contents = { 0, 0, 0, 1, 0, 0, 0, 5, 42, 0, 7 };

            // Client to gateway: the room request goes inside the gateway's ForwardMessage.
            Datagram sent = MessageSerializer.Serialize(new ReqForwardRoomContents { ContentsMessage = contents });
            byte[] frame = FrameCodec.ToFrame(sent);
            // Every frame starts with a 4-byte length that counts only the bytes after it.
            Assert.Equal(frame.Length - 4, BytesConversion.GetHostInt32(new[] { frame[0], frame[1], frame[2], frame[3] }));
            Datagram read = FrameCodec.Read(new MemoryStream(frame));
            Assert.Equal((short)P.MessageCategory.kClientToUserGateway, read.Category);
            Assert.Equal((short)P.client_to_user_gateway.MessageType.kForwardMessage, read.Type);
            var forward = Assert.IsType<P.client_to_user_gateway.ForwardMessage>(Serializer.Deserialize(read));
            Assert.Equal(P.ServerType.kRoom, forward.Server_type);
            Assert.Equal(P.ForwardType.kAnycast, forward.Forward_type);
            // The enveloped message is a complete datagram of its own.
            Datagram inner = Datagram.Deserialize(forward.Enveloped_message, forward.Enveloped_message.Length);
            Assert.Equal((short)P.MessageCategory.kClientToRoom, inner.Category);
            Assert.Equal(contents, Assert.IsType<P.client_to_room.ForwardRoomContents>(Serializer.Deserialize(inner)).Contents_message);

            // Gateway to client: the room's answer, wrapped the same way, comes out of the receiver.
            var fromRoom = Serializer.Serialize((short)P.MessageCategory.kRoomToClient, (short)P.room_to_client.MessageType.kForwardFromRoomContents,
                new P.room_to_client.ForwardFromRoomContents { Contents_message = contents });
            var wrapped = new P.user_gateway_to_client.ForwardMessage { Server_type = P.ServerType.kRoom, Enveloped_message = Datagram.Serialize(fromRoom) };
            frame = FrameCodec.ToFrame(Serializer.Serialize((short)P.MessageCategory.kUserGatewayToClient, (short)P.user_gateway_to_client.MessageType.kForwardMessage, wrapped));
            var client = (KLPClient)KLPClient.CreateClient();
            // The receiver takes the body without the 4-byte length prefix.
            byte[] body = new byte[frame.Length - 4];
            Array.Copy(frame, 4, body, 0, body.Length);
            Assert.True(MessageReceiver.MessageDeserializeAndHandle(client, body, body.Length));
            // The handled message is queued as an event on the client.
            Assert.Equal(contents, Assert.IsType<ForwardFromRoomContents>(client.PopEvent().Message).ContentsMessage);
        }

        [Fact]
        public void EventQueueRefusesPastItsCount()
        {
            // Holds at most two events. The third Enqueue is refused without throwing.
            var queue = new KLPEventQueue(2);
            var events = new KLPEvent[3];
            for (int i = 0; i < 3; i++)
            {
                events[i] = new KLPEvent();
                events[i].SetDisconnectEvent();
                queue.Enqueue(events[i]);
            }
            Assert.True(queue.IsFull);
            Assert.Equal(2, queue.KlpCount);

            // Raising the count lets the next one in; the refused one stays lost.
            queue.MaxKlpCount = 3;
            // The refused event has to be enqueued again by hand.
            queue.Enqueue(events[2]);
            Assert.Same(events[0], queue.Dequeue());
            Assert.Same(events[1], queue.Dequeue());
            Assert.Same(events[2], queue.Dequeue());
            Assert.Null(queue.Dequeue());
        }
    }
}
