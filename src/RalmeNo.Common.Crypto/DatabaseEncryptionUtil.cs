using System;

namespace RalmeNo.Common.Crypto
{
    public static class DatabaseEncryptionUtil
    {
        public static string UnWrapAndEncryptToXmlString(string wrappedBase64)
        {
            throw new NotImplementedException("issue 9");
        }

        public static string DecryptXmlAndWrapToBase64(string encryptedXml)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
