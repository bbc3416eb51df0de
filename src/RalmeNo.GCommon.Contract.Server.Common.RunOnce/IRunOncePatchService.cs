/*
 * Declares a single ExecuteRunOnce that takes no parameters and returns nothing.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.RunOnce
{
    public interface IRunOncePatchService
    {
        void ExecuteRunOnce();
    }
}
