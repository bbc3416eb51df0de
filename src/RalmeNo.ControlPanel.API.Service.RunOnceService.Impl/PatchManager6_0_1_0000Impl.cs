/*
 * Groups the patches for version 6.0.1.0000. As a patch module it can be listed in another
 * manager, and its Execute runs its own PatchService entries in list order.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using RalmeNo.GCommon.Contract.Server.Common.RunOnce;

namespace RalmeNo.ControlPanel.API.Service.RunOnceService.Impl
{
    [PatchVersionAttribute("6.0.1.0000")]
    class PatchManager6_0_1_0000Impl:IPatchServiceManager, IRunOncePatchModuleService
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
