using System;

namespace RalmeNo.GCommon.Utility.Cryptography
{
    public static class DatabaseEncryptionFactory
    {
        public static DatabaseEncryption CreateDatabaseEncryption()
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
