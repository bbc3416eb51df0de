/*
 * Groups the patches for version 6.1.0.0000. Execute calls ExecutePatch, which runs each nested
 * patch in list order, so an outer manager sorts and records this group as one patch.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using RalmeNo.GCommon.Contract.Server.Common.RunOnce;

namespace RalmeNo.ControlPanel.API.Service.RunOnceService.Impl
{
    [PatchVersionAttribute("6.1.0.0000")]
    public class PatchManager6_1_0_0000Impl:IPatchServiceManager, IRunOncePatchModuleService
    {
        public List<IRunOncePatchModuleService> PatchService { get; set; }

        public void ExecutePatch()
        {
            foreach (var patch in PatchService)
            {
                patch.Execute();
            }
        }

        public void Execute()
        {
            ExecutePatch();
        }
    }
}
