/*
 * Wraps key bytes as base64 text and unwraps them through CryptoUtil under the
 * CommunicationEncryptionKey setting. The property re-reads and decodes that setting on every
 * access, so each wrap and unwrap reads it afresh.
 */
using System;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class CspCommunicationWrapper
    {
        public static byte[] CommunicationEncryptionKey
        {
            get { return CryptoUtil.KeyFromSetting("CommunicationEncryptionKey"); }
        }

        public static string WrapKey(byte[] data)
        {
            return Convert.ToBase64String(CryptoUtil.Encrypt(CommunicationEncryptionKey, data));
        }

        public static byte[] UnWrapKey(string wrappedKey)
        {
            return CryptoUtil.Decrypt(CommunicationEncryptionKey, Convert.FromBase64String(wrappedKey));
        }
    }
}
