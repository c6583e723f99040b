using System.Security.Cryptography;

namespace LoginSkinGenerator
{
    /// <summary>
    /// The AES block that carries a skin at the end of a launcher's file: AES-256 in CBC mode with
    /// PKCS7 padding, a 32-byte key and a 16-byte IV.
    /// </summary>
    public static class AesEncryption
    {
        public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
