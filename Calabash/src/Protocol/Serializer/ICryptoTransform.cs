namespace Calabash.Protocol
{
    /// <summary>
    /// Encrypts and decrypts a packet body.
    /// </summary>
    interface ICryptoTransform
    {
        byte[] Encrypt(byte[] source);

        /// <summary>
        /// Decrypt(Encrypt(x)) must return x. Only the body is transformed, never the 24-byte
        /// header.
        /// </summary>
        byte[] Decrypt(byte[] source);
    }
}
