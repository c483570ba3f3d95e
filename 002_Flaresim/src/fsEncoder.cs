/*
 * Encrypts and decrypts strings with RijndaelManaged under one key built in the constructor.
 * Encrypt draws a fresh random 16-byte vector on each call, encrypts the UTF-8 bytes, and returns
 * Base64 of the vector followed by the ciphertext; Decrypt splits those two parts again. Dispose
 * clears and disposes the cipher object.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Flaresim
{
    public class fsEncoder : IDisposable
    {
        private readonly RandomNumberGenerator random;
        private readonly byte[] key;
        private readonly RijndaelManaged rm;
        private readonly UTF8Encoding encoder;

        public fsEncoder()
        {
            random = RandomNumberGenerator.Create();
            rm = new RijndaelManaged();
            encoder = new UTF8Encoding();         
            // The key comes from Base64-decoding the version name joined with a fixed suffix, so
            // only text encrypted under the same key will decrypt.
            key = Convert.FromBase64String(fswFlaresim.VersionName("5.1") + "PlaceholderKeyXXXXX");        
        }

        public string Encrypt(string unencrypted)
        {
            var vector = new byte[16];
            random.GetBytes(vector);
            
            return Convert.ToBase64String(vector.Concat(Encrypt(encoder.GetBytes(unencrypted), vector)).ToArray());
        }

        public string Decrypt(string encrypted)
        {
            var bytes = Convert.FromBase64String(encrypted);
            // The input needs the 16 vector bytes plus at least one ciphertext byte. With the
            // default padding, encrypting "abc" gives 16 + 16 = 32 bytes.
            if (bytes.Length < 17)
            {
                throw new ArgumentException("Not a valid encrypted string", "encrypted");
            }
            var vector = bytes.Take(16).ToArray();
            var buffer = bytes.Skip(16).ToArray();

            return encoder.GetString(Decrypt(buffer, vector));
        }

        private byte[] Encrypt(byte[] buffer, byte[] vector)
        {
            var transform = rm.CreateEncryptor(key, vector);
            return Transform(buffer, transform);
        }

        private byte[] Decrypt(byte[] buffer, byte[] vector)
        {
            var transform = rm.CreateDecryptor(key, vector);
            return Transform(buffer, transform);
        }

        private byte[] Transform(byte[] buffer, ICryptoTransform transform)
        {
            var stream = new MemoryStream();
            // Disposing the CryptoStream writes the final padded block, so the MemoryStream is
            // read only after the using block ends.
            using (var cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
            {
                cs.Write(buffer, 0, buffer.Length);
            }

            return stream.ToArray();
        }
        public void Dispose()
        {
            if (rm != null)
            {
                rm.Clear();
                rm.Dispose();
            }
        }
    }
}
