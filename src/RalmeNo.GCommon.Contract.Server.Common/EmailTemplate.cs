/*
 * Email template choices. DefaultTemplate is 0 and therefore the default for unset fields.
 */
namespace RalmeNo.GCommon.Contract.Server.Common
{
    public enum EmailTemplate
    {
        DefaultTemplate,
        Summary,
        Table,
        DataProtection,
        NotificationTemplate,
        Empty
    }
}
