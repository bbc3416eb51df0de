/*
 * Provides the AES primitives shared by the key wrappers and DatabaseEncryption. Keys come from
 * base64 app settings. Encrypt puts the random IV of a fresh Aes instance ahead of the ciphertext,
 * and Decrypt reads that IV back off the front, so both sides need the same key and the Aes
 * defaults.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using RalmeNo.Common.Util;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class CryptoUtil
    {
        public static void ZeroBytes(byte[] bytes)
        {
            if (bytes != null)
            {
                Array.Clear(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// The decoded setting must be 16, 24 or 32 bytes long, or assigning it to aes.Key throws.
        /// </summary>
        public static byte[] KeyFromSetting(string name)
        {
            return Convert.FromBase64String(AppSettings.GetIfExist(name));
        }

        public static byte[] Encrypt(byte[] key, byte[] data)
        {
            using (Aes aes = Aes.Create())
            using (var output = new MemoryStream())
            {
                aes.Key = key;
                // The IV is written unencrypted. For example, 10 data bytes become 16 IV bytes
                // plus one padded 16-byte block, 32 in all.
                output.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream writes the final padded block, so the array is read
                // only after this using closes.
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] Decrypt(byte[] key, byte[] ivAndData)
        {
            using (Aes aes = Aes.Create())
            using (var output = new MemoryStream())
            {
                aes.Key = key;
                // BlockSize is in bits, 128 for AES, which gives a 16-byte IV.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(ivAndData, iv, iv.Length);
                aes.IV = iv;
                using (var crypto = new CryptoStream(output, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(ivAndData, iv.Length, ivAndData.Length - iv.Length);
                }
                return output.ToArray();
            }
        }
    }
}
