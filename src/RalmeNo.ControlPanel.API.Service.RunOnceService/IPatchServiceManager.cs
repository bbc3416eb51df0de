/*
 * Declares an assembly-internal contract with one parameterless patch operation that returns
 * nothing.
 */
namespace RalmeNo.ControlPanel.API.Service.RunOnceService
{
    internal interface IPatchServiceManager
    {
        void ExecutePatch();
    }
}
