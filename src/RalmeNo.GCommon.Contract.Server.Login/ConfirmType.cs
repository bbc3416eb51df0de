/*
 * Lists the confirmation levels that key UserConfirmDto.ConfirmData.
 */
namespace RalmeNo.GCommon.Contract.Server.Login
{
    public enum ConfirmType
    {
        Administrator,
        Read,
        ReadWriteContent,
        ReadWriteSecurity,
        ReadWriteSecuritySecurity,
        ReadWriteSecurityStatistics
    }
}
