using System;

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
    }
}
