/*
 * Builds a storage for any address; FolderSystem itself rejects ones lacking the prefix.
 */
namespace RalmeNo.Media.Storage
{
    public static class XFactory
    {
        public const string FolderPrefix = "file:";

        public static IXSystem InstanceSystem(string xri)
        {
            return new FolderSystem(xri);
        }
    }
}
