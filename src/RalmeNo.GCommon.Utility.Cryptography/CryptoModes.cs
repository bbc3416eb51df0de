/*
 * Single crypto mode, Aes, which CryptographyManagement.CryptoMode always returns.
 */
namespace RalmeNo.GCommon.Utility.Cryptography
{
    public enum CryptoModes
    {
        Aes
    }
}
