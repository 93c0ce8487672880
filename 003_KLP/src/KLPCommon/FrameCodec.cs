using System;
using System.IO;
using KLP;
using bridetia.KLP.Protocol;

namespace KLPCommon
{
    /// <summary>
    /// A whole gateway frame on a stream: int32 N (the bytes that follow, big-endian), then the
    /// datagram (int16 category, int16 type, body), the body encoded by Obfuscation unless exempt.
    /// The same layout MessageSender writes and MessageReceiver reads; the stand-in server uses it.
    /// </summary>
    public static class FrameCodec
    {
        /// <summary>
        /// The key both sides encode bodies with.
        /// </summary>
        public const int ObfuscationKey = 3;

        /// <summary>
        /// The largest N a receiver accepts (MessageReceiver's buffer).
        /// </summary>
        public const int MaxFrameLength = 512 * 1000;

        /// <summary>
        /// The frame's bytes. The datagram's own body is left as it was.
        /// </summary>
        public static byte[] ToFrame(Datagram datagram)
        {
            byte[] body = (byte[])datagram.GetBody().Clone();
            if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
            {
                Obfuscation.Obfuscate(body, body.Length, 0, ObfuscationKey);
            }

            NetOrderStream stream = new NetOrderStream();
            stream.Write(4 + body.Length);
            stream.Write(datagram.Category);
            stream.Write(datagram.Type);
            stream.Write(body, body.Length);
            return stream.ToArray();
        }

        public static void Write(Stream stream, Datagram datagram)
        {
            byte[] frame = ToFrame(datagram);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>
        /// Reads the next frame. Null at the end of the stream; a frame whose N is 0 or less is
        /// skipped, and one longer than MaxFrameLength throws InvalidDataException.
        /// </summary>
        public static Datagram Read(Stream stream)
        {
            while (true)
            {
                byte[] length = new byte[4];
                if (!ReadFully(stream, length, 4))
                {
                    return null;
                }

                int messageLength = BytesConversion.GetHostInt32(length);
                if (messageLength <= 0)
                {
                    continue;
                }
                if (messageLength > MaxFrameLength || messageLength < 4)
                {
                    throw new InvalidDataException("frame length " + messageLength);
                }

                byte[] buffer = new byte[messageLength];
                if (!ReadFully(stream, buffer, messageLength))
                {
                    return null;
                }

                Datagram datagram = Datagram.Deserialize(buffer, messageLength);
                if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
                {
                    Obfuscation.Deobfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, ObfuscationKey);
                }
                return datagram;
            }
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }
}
