/*
 * Pairs a pruning setting with its list of rule details. Both are null until assigned.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object
{
    public class JobPruningRuleDto
    {
        public JobPruningSettingDto Setting { get; set; }
        public List<JobPruningRuleDetailDto> Detail { get; set; }
    }
}
