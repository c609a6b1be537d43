/*
 * Declares a pair of byte-array transforms, one for encrypting and one for decrypting.
 */
namespace DanmuPro.Encryption
{
    interface ICryptoTransform
    {
        byte[] Encrypt(byte[] source);

        byte[] Decrypt(byte[] source);
    }
}
