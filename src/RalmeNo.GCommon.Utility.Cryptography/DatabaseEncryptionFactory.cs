/*
 * Creates a new DatabaseEncryption, which reads its key setting when constructed.
 */
namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class DatabaseEncryptionFactory
    {
        public static DatabaseEncryption CreateDatabaseEncryption()
        {
            return new DatabaseEncryption();
        }
    }
}
