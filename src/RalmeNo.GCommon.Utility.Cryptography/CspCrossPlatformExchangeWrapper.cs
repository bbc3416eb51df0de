using System;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class CspCrossPlatformExchangeWrapper
    {
        public static string WrapKeyToBase64String(byte[] key)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
