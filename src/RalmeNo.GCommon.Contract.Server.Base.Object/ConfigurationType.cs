/*
 * Kinds of user configuration. UserConfirm is the only member, value 0, and so the default.
 */
namespace RalmeNo.GCommon.Contract.Server.Base.Object
{
    public enum ConfigurationType
    {
        UserConfirm
    }
}
