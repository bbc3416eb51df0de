/*
 * With no parameters or result, Execute can report failure only through exceptions or side
 * effects.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.RunOnce
{
    public interface IRunOncePatchModuleService
    {
        void Execute();
    }
}
