using System;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class CspCommunicationWrapper
    {
        public static byte[] CommunicationEncryptionKey
        {
            get { throw new NotImplementedException("issue 4"); }
        }

        public static byte[] UnWrapKey(string wrappedKey)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
