// Stand-in for the Control Service's data encryption profiles: the default profile is the database encryption key setting.
using RalmeNo.Common.Crypto;
using RalmeNo.Common.Util;

namespace RalmeNo.ControlService.Stub
{
    public class DataEncryptionProfileStub : IDataEncryptionProfileManager
    {
        public object GetDefaultDataEncryptionProfile()
        {
            return AppSettings.GetIfExist("DatabaseEncryptionKey");
        }
    }
}
