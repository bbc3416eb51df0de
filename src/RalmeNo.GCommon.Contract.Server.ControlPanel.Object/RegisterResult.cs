/*
 * Returned by Register: crypto mode, key bytes, an object-typed encryption profile, and a service
 * ID.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class RegisterResult
    {
        public int CryptoMode { get; set; }
        public byte[] CommunicationEncryptionKey { get; set; }
        public object EncryptionProfile { get; set; }
        public string ServiceID { get; set; }
    }
}
