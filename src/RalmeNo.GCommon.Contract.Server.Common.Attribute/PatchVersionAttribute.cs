/*
 * An attribute carrying a version string set through its constructor. Without AttributeUsage it
 * applies to any target, at most once per target.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Attribute
{
    public class PatchVersionAttribute : System.Attribute
    {
        public PatchVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; set; }
    }
}
