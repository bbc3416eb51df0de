/*
 * Keeps passwords as a Password XML element whose text is the base64 of IV-prefixed AES
 * ciphertext. The key is the DatabaseEncryptionKey setting, read once per instance.
 */
using System;
using System.Xml.Linq;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public class DatabaseEncryption
    {
        private readonly byte[] key = CryptoUtil.KeyFromSetting("DatabaseEncryptionKey");

        public byte[] DecryptPasswordXmlToByte(string xml)
        {
            return CryptoUtil.Decrypt(key, Convert.FromBase64String(XElement.Parse(xml).Value));
        }

        public string EncryptPasswordDtoToXmlString(byte[] password)
        {
            return new XElement("Password", Convert.ToBase64String(CryptoUtil.Encrypt(key, password))).ToString();
        }
    }
}
