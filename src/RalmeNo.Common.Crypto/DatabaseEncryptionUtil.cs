/*
 * Converts a password between a wrapped Base64 key and encrypted XML, one method for each
 * direction, and zeroes the plain bytes once the other form is produced.
 */
using RalmeNo.GCommon.Utility.Cryptography;

namespace RalmeNo.Common.Crypto
{
    public static class DatabaseEncryptionUtil
    {
        public static string UnWrapAndEncryptToXmlString(string wrappedBase64)
        {
            byte[] password = CspCommunicationWrapper.UnWrapKey(wrappedBase64);
            string xml = DatabaseEncryptionFactory.CreateDatabaseEncryption().EncryptPasswordDtoToXmlString(password);
            // Zeroing comes after the encryption because the XML is built from these bytes.
            CryptoUtil.ZeroBytes(password);
            return xml;
        }

        public static string DecryptXmlAndWrapToBase64(string encryptedXml)
        {
            byte[] password = DatabaseEncryptionFactory.CreateDatabaseEncryption().DecryptPasswordXmlToByte(encryptedXml);
            string wrapped = CspCommunicationWrapper.WrapKey(password);
            CryptoUtil.ZeroBytes(password);
            return wrapped;
        }
    }
}
