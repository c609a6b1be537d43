// Stands in for CalabashTools.SMS4 of the maker's CalabashTools library: SM4 (ECB, PKCS7 padding) through BouncyCastle, as the transport's SMS4 does.
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace CalabashTools
{
    public class SMS4
    {
        public byte[] Encrypt(byte[] plain, byte[] key)
        {
            return Run(true, plain, key);
        }

        private static byte[] Run(bool encrypt, byte[] data, byte[] key)
        {
            IBufferedCipher cipher = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
            cipher.Init(encrypt, new KeyParameter(key));
            return cipher.DoFinal(data);
        }
    }
}
