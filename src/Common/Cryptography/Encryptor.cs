using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TelreTia.Common.Cryptography
{
    /// <summary>
    /// Encrypts the texts the program keeps in its settings (connection strings) with AES and the key of the program.
    /// </summary>
    public class Encryptor
    {
        #region - Private members -

        private static readonly byte[] m_Key = Encoding.ASCII.GetBytes("TelreTia-Weighing-System-Key-256");

        #endregion

        #region - Public methods -

        /// <summary>
        /// Encrypts a text; the result is Base64 text holding a random IV and the cipher text.
        /// </summary>
        public string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = m_Key;
                aes.GenerateIV();
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts a text that Encrypt made.
        /// </summary>
        public string Decrypt(string text)
        {
            byte[] data = Convert.FromBase64String(text ?? string.Empty);
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.Key = m_Key;
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        #endregion
    }
}
