using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TelreTia.Common.Cryptography
{
    /// <summary>
    /// Encrypts the texts the program keeps in its settings (connection strings) with AES and the key of the program,
    /// and hashes the passwords of the users.
    /// </summary>
    public class Encryptor
    {
        #region - Private members -

        private static readonly byte[] m_Key = Encoding.ASCII.GetBytes("TelreTia-Weighing-System-Key-256");
        private const string PasswordHashPrefix = "PBKDF2:";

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

        /// <summary>
        /// A salted hash of a password (PBKDF2 with SHA-256), as the Users table keeps passwords.
        /// </summary>
        public string HashPassword(string password)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            return PasswordHashPrefix + Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(DerivePassword(password, salt));
        }

        /// <summary>
        /// True when a password matches what the Users table keeps for it: a hash HashPassword made, or the
        /// password itself in a row written before passwords were hashed.
        /// </summary>
        public bool VerifyPassword(string stored, string password)
        {
            if (!IsPasswordHash(stored))
                return stored == password;
            string[] parts = stored.Substring(PasswordHashPrefix.Length).Split(':');
            byte[] expected = Convert.FromBase64String(parts[1]);
            byte[] actual = DerivePassword(password ?? string.Empty, Convert.FromBase64String(parts[0]));
            int difference = expected.Length ^ actual.Length;
            for (int i = 0; i < expected.Length && i < actual.Length; i++)
                difference |= expected[i] ^ actual[i];
            return difference == 0;
        }

        /// <summary>True when the Users table keeps this password as a hash.</summary>
        public bool IsPasswordHash(string stored)
        {
            return stored != null && stored.StartsWith(PasswordHashPrefix, StringComparison.Ordinal);
        }

        #endregion

        #region - Private methods -

        private static byte[] DerivePassword(string password, byte[] salt)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
                return derive.GetBytes(32);
        }

        #endregion
    }
}
