using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ValdeFen
{
    /// <summary>
    /// Encrypts the passwords the program saves (mail, FTP, other-note, EDMS, the auth-server value)
    /// with a password (Data.authCode). AES-256-CBC; the key, the IV and a MAC key are derived from
    /// the password and a random 16-byte salt (PBKDF2). The result is Base64 of
    /// salt + cipher text + HMAC-SHA256 of the cipher text, so another password is told apart.
    /// </summary>
    public static class UtilCrypto
    {
        private const int SALT_SIZE = 16;
        private const int MAC_SIZE = 32;
        private const int ITERATIONS = 10000;

        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            byte[] salt = new byte[SALT_SIZE];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            byte[] macKey;
            using (Aes aes = CreateAes(sharedSecret, salt, out macKey))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            using (HMACSHA256 hmac = new HMACSHA256(macKey))
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText ?? "");
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                ms.Write(salt, 0, salt.Length);
                ms.Write(cipher, 0, cipher.Length);
                ms.Write(hmac.ComputeHash(cipher), 0, MAC_SIZE);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// The text EncryptStringAES encrypted with the same password; "" when the text is not
        /// such a cipher text or the password is another one.
        /// </summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                int cipherLength = data.Length - SALT_SIZE - MAC_SIZE;
                if (cipherLength <= 0)
                    return "";
                byte[] salt = new byte[SALT_SIZE];
                byte[] cipher = new byte[cipherLength];
                byte[] mac = new byte[MAC_SIZE];
                Array.Copy(data, 0, salt, 0, SALT_SIZE);
                Array.Copy(data, SALT_SIZE, cipher, 0, cipherLength);
                Array.Copy(data, SALT_SIZE + cipherLength, mac, 0, MAC_SIZE);

                byte[] macKey;
                using (Aes aes = CreateAes(sharedSecret, salt, out macKey))
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                using (HMACSHA256 hmac = new HMACSHA256(macKey))
                {
                    if (Convert.ToBase64String(hmac.ComputeHash(cipher)) != Convert.ToBase64String(mac))
                        return "";
                    byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static Aes CreateAes(string sharedSecret, byte[] salt, out byte[] macKey)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(sharedSecret ?? "", salt, ITERATIONS))
            {
                Aes aes = Aes.Create();
                aes.Key = kdf.GetBytes(32);
                aes.IV = kdf.GetBytes(16);
                macKey = kdf.GetBytes(32);
                return aes;
            }
        }
    }
}
