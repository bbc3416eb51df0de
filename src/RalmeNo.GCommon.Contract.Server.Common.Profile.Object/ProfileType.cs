/*
 * Profile kinds. Global is 0 and so the default for an unset ProfileDto.Type.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Profile.Object
{
    public enum ProfileType
    {
        Global,
        Service,
        ExportLocation,
        FilterPolicy,
        ColumnMapping
    }
}
