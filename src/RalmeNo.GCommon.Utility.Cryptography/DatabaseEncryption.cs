using System;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public class DatabaseEncryption
    {
        public byte[] DecryptPasswordXmlToByte(string xml)
        {
            throw new NotImplementedException("issue 4");
        }

        public string EncryptPasswordDtoToXmlString(byte[] password)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
