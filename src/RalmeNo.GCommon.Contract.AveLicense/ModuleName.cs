/*
 * ModuleName declares no members, so it carries neither data nor behaviour.
 */
namespace RalmeNo.GCommon.Contract.AveLicense
{
    public class ModuleName
    {
    }
}
