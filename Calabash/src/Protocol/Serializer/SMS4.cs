using Calabash.Protocol.Serializer;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace Calabash.Protocol
{
    /// <summary>
    /// SM4 (SMS4) cipher of the packet bodies, ECB with PKCS7 padding; the key is Util.GetKey().
    /// The cipher itself is BouncyCastle's SM4 engine.
    /// </summary>
    class SMS4 : ICryptoTransform
    {
        private readonly byte[] key = Util.GetKey();

        public byte[] Encrypt(byte[] source)
        {
            return Run(true, source);
        }

        public byte[] Decrypt(byte[] source)
        {
            return Run(false, source);
        }

        private byte[] Run(bool encrypt, byte[] source)
        {
            // A new cipher is made per call, so no cipher state carries over between packets.
            // PKCS7 pads to the 16-byte block: 40 bytes encrypt to 48, and 48 bytes encrypt to 64.
            IBufferedCipher cipher = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
            cipher.Init(encrypt, new KeyParameter(key));
            return cipher.DoFinal(source);
        }
    }
}
