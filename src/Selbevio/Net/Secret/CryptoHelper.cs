/*
 * Encrypts and decrypts byte arrays with AES in CBC mode and no cipher padding. Encrypt pads with
 * zero bytes itself, and Decrypt strips them. Both use the same 16-byte IV, so they only work as a
 * pair.
 */
using System;
using System.Security.Cryptography;

namespace Selbevio.Net.Secret
{
    // AES-256 in CBC mode without padding, for secrets kept on the device.
    public static class CryptoHelper
    {
        /// <summary>
        /// A SHA-256 digest is 32 bytes, which makes this a 256-bit AES key.
        /// </summary>
        public static readonly byte [] AES_KEY = SHA256.HashData (System.Text.Encoding.UTF8.GetBytes ("selbevio.android"));

        public static byte [] Encrypt (byte [] key, byte [] data)
        {
            using (var aes = Create (key)) {
                // Always adds at least one zero byte and rounds up to whole 16-byte blocks: 5
                // bytes become 16, and 16 bytes become 32.
                var padded = new byte [(data.Length / 16 + 1) * 16];
                Buffer.BlockCopy (data, 0, padded, 0, data.Length);
                return aes.EncryptCbc (padded, new byte [16], PaddingMode.None);
            }
        }

        // Trailing zero bytes, the padding, are dropped.
        public static byte [] Decrypt (byte [] key, byte [] data)
        {
            using (var aes = Create (key)) {
                // The input length must be a multiple of 16, since no padding mode is applied.
                var plain = aes.DecryptCbc (data, new byte [16], PaddingMode.None);
                int length = plain.Length;
                // Strips the zero padding, together with any zero bytes the plaintext itself ended
                // with.
                while (length > 0 && plain [length - 1] == 0)
                    length--;
                Array.Resize (ref plain, length);
                return plain;
            }
        }

        static Aes Create (byte [] key)
        {
            var aes = Aes.Create ();
            aes.Key = key;
            return aes;
        }
    }
}
