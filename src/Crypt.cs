using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WelroTro
{
    /// <summary>
    /// Encrypt and Decrypt keep the credentials of Sync.xml: AES with a key drawn from the
    /// passphrase and a random salt, which leads the Base64 result. Encode64 is the form of the
    /// password sent to the service, sha1 the hexadecimal digest that ends each XML exchanged.
    /// </summary>
    public static class Crypt
    {
        private const int SaltLength = 16;

        public static string Encrypt(string text, string passPhrase)
        {
            byte[] salt = new byte[SaltLength];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            using (Aes aes = CreateAes(passPhrase, salt))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                return Convert.ToBase64String(salt.Concat(cipher).ToArray());
            }
        }

        public static string Decrypt(string text, string passPhrase)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = CreateAes(passPhrase, data.Take(SaltLength).ToArray()))
            {
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, SaltLength, data.Length - SaltLength);
                return Encoding.UTF8.GetString(plain);
            }
        }

        public static string Encode64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string sha1(string text)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        private static Aes CreateAes(string passPhrase, byte[] salt)
        {
            Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(passPhrase, salt, 10000);
            Aes aes = Aes.Create();
            aes.Key = key.GetBytes(32);
            aes.IV = key.GetBytes(16);
            return aes;
        }
    }
}
