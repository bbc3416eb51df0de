/*
 * A pruning setting holding a list of schedules, each naming a plan id.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object
{
    public class JobPruningSettingDto
    {
        public List<JobPruningScheduleDto> JobPruningScheduleDtos { get; set; }
    }
}
