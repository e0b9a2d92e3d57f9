using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;

namespace Selbevio.Net.Secret
{
    // AES-256 in CBC mode without padding: the secret the app is built with (AES_KEY, a zero IV),
    // and secrets kept on the device (DeviceKey, a random IV before each).
    public static class CryptoHelper
    {
        public static readonly byte [] AES_KEY = SHA256.HashData (System.Text.Encoding.UTF8.GetBytes ("selbevio.android"));

        const string DEVICE_KEY_PATH = "secret.key";
        static byte [] device_key;

        // Made at random on this install's first use, and kept among the app's own files.
        public static byte [] DeviceKey {
            get {
                if (device_key == null) {
                    using (var file = new IsolatedStorageFileStream (DEVICE_KEY_PATH, FileMode.OpenOrCreate, FileAccess.ReadWrite)) {
                        device_key = new byte [32];
                        if (file.Read (device_key, 0, 32) < 32) {
                            device_key = RandomNumberGenerator.GetBytes (32);
                            file.SetLength (0);
                            file.Write (device_key, 0, 32);
                        }
                    }
                }
                return device_key;
            }
        }

        // The IV, random, then the encrypted data.
        public static byte [] Encrypt (byte [] key, byte [] data)
        {
            using (var aes = Create (key)) {
                var padded = new byte [(data.Length / 16 + 1) * 16];
                Buffer.BlockCopy (data, 0, padded, 0, data.Length);
                var iv = RandomNumberGenerator.GetBytes (16);
                var encrypted = aes.EncryptCbc (padded, iv, PaddingMode.None);
                var result = new byte [16 + encrypted.Length];
                Buffer.BlockCopy (iv, 0, result, 0, 16);
                Buffer.BlockCopy (encrypted, 0, result, 16, encrypted.Length);
                return result;
            }
        }

        // Trailing zero bytes, the padding, are dropped. iv: null for a zero IV.
        public static byte [] Decrypt (byte [] key, byte [] data, byte [] iv = null)
        {
            using (var aes = Create (key)) {
                var plain = aes.DecryptCbc (data, iv ?? new byte [16], PaddingMode.None);
                int length = plain.Length;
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
