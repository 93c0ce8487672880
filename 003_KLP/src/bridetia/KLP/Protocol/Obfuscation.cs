using System;

using P = bridetia.klp.protocol;

namespace bridetia.KLP.Protocol
{
    /// <summary>
    /// The protocol's body encoding, applied in place to a frame's body (never to its header) by
    /// both sides. Each byte is XORed with a mask made from the key, its position and the encoded
    /// byte before it, so the same key decodes it back. The version handshake and the keep-alive
    /// are left plain (IsExceptedObfuscation): a peer can read them before anything else is agreed.
    /// </summary>
    public static class Obfuscation
    {
        public static bool IsExceptedObfuscation(short category, short type)
        {
            if (category == (short)P.MessageCategory.kClientToUserGateway)
            {
                return type == (short)P.client_to_user_gateway.MessageType.kReqVersion
                    || type == (short)P.client_to_user_gateway.MessageType.kPing
                    || type == (short)P.client_to_user_gateway.MessageType.kPong;
            }
            if (category == (short)P.MessageCategory.kUserGatewayToClient)
            {
                return type == (short)P.user_gateway_to_client.MessageType.kAnsVersion
                    || type == (short)P.user_gateway_to_client.MessageType.kPing
                    || type == (short)P.user_gateway_to_client.MessageType.kPong;
            }
            return false;
        }

        /// <summary>
        /// Encodes len bytes of body from offset.
        /// </summary>
        public static void Obfuscate(byte[] body, int len, int offset, int key)
        {
            byte previous = (byte)key;
            int end = Math.Min(body.Length, offset + len);
            for (int i = offset; i < end; i++)
            {
                body[i] = (byte)(body[i] ^ Mask(previous, i - offset, key));
                previous = body[i];
            }
        }

        /// <summary>
        /// Decodes what Obfuscate encoded with the same len, offset and key.
        /// </summary>
        public static void Deobfuscate(byte[] body, int len, int offset, int key)
        {
            byte previous = (byte)key;
            int end = Math.Min(body.Length, offset + len);
            for (int i = offset; i < end; i++)
            {
                byte encoded = body[i];
                body[i] = (byte)(encoded ^ Mask(previous, i - offset, key));
                previous = encoded;
            }
        }

        private static byte Mask(byte previous, int position, int key)
        {
            return (byte)((previous + key * (position + 1)) ^ (0x5A + key));
        }
    }
}
