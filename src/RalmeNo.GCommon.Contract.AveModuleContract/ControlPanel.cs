/*
 * An empty class with no members. It is unrelated by type to the nested ControlPanel class of the
 * same name in ModuleContract.
 */
namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    public class ControlPanel
    {
    }
}
