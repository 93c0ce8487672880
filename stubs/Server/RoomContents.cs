// Part of the stand-in game server: stands in for the game server's room and table. The room
// contents codec: the bytes GameNetwork writes and reads (int32 group, int32 tag, then int32s or
// one Thrift struct), built and read with the project's own GameNetwork and BytesConversion.
using System.IO;
using KLP;
using Lordedor.Protocol;
using Thrift.Protocol;

namespace Server
{
    /// <summary>
    /// Room contents the server sends: the header, then int32 values or one Thrift struct.
    /// </summary>
    public static class RoomContents
    {
        public static byte[] Make(GameAdlGroupID group, int tag, params int[] data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                WriteInt32(stream, (int)group);
                WriteInt32(stream, tag);
                foreach (int value in data)
                {
                    WriteInt32(stream, value);
                }
                return stream.ToArray();
            }
        }

        public static byte[] Make(GameAdlGroupID group, int tag, TBase body)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                WriteInt32(stream, (int)group);
                WriteInt32(stream, tag);
                body.Store(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Game tag 0 as GameMain reads it: int32 state (a GameState value), int32 the state's
        /// length in milliseconds; data1 and data2 follow only when given.
        /// </summary>
        public static byte[] GameStateChange(GameState state, int timeMs, params int[] data)
        {
            int[] values = new int[2 + data.Length];
            values[0] = (int)state;
            values[1] = timeMs;
            data.CopyTo(values, 2);
            return Make(GameAdlGroupID.GAGID_Game, (int)Lordedor.Protocol.Game.TAGID._GameStateChange_Tag, values);
        }

        private static void WriteInt32(MemoryStream stream, int value)
        {
            byte[] bytes = BytesConversion.GetNetworkBytes(value);
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// Room contents a client sent: its group and tag, and the data after them.
    /// </summary>
    public class RoomRequest
    {
        private readonly MemoryStream stream;

        private RoomRequest(GameAdlGroupID group, int tag, MemoryStream stream)
        {
            Group = group;
            Tag = tag;
            this.stream = stream;
        }

        public GameAdlGroupID Group { get; private set; }
        public int Tag { get; private set; }

        /// <summary>
        /// Null when the contents are shorter than the header.
        /// </summary>
        public static RoomRequest Parse(byte[] contents)
        {
            if (contents == null || contents.Length < 8)
            {
                return null;
            }
            MemoryStream stream = new MemoryStream(contents, false);
            GameAdlGroupID group = (GameAdlGroupID)GameNetwork.GetData(stream);
            int tag = GameNetwork.GetData(stream);
            return new RoomRequest(group, tag, stream);
        }

        /// <summary>
        /// The next int32, or null when fewer than 4 bytes are left.
        /// </summary>
        public int? ReadInt()
        {
            if (stream.Length - stream.Position < 4)
            {
                return null;
            }
            return GameNetwork.GetData(stream);
        }

        /// <summary>
        /// Reads the Thrift struct that follows the header; false when it does not parse.
        /// </summary>
        public bool Load(TBase body)
        {
            return stream.Length - stream.Position > 0 && body.Load(stream);
        }
    }
}
