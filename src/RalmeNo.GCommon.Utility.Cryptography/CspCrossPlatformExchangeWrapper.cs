/*
 * Encrypts key bytes under the CrossPlatformExchangeKey setting and returns the IV-prefixed
 * ciphertext as base64.
 */
using System;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class CspCrossPlatformExchangeWrapper
    {
        public static string WrapKeyToBase64String(byte[] key)
        {
            return Convert.ToBase64String(CryptoUtil.Encrypt(CryptoUtil.KeyFromSetting("CrossPlatformExchangeKey"), key));
        }
    }
}
