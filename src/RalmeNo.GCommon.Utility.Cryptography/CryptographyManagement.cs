/*
 * Reports the crypto mode in use, fixed at Aes.
 */
namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class CryptographyManagement
    {
        public static CryptoModes CryptoMode
        {
            get { return CryptoModes.Aes; }
        }
    }
}
