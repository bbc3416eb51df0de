/*
 * Declares an interface whose single parameterless method returns an untyped object.
 */
namespace RalmeNo.Common.Crypto
{
    public interface IDataEncryptionProfileManager
    {
        object GetDefaultDataEncryptionProfile();
    }
}
