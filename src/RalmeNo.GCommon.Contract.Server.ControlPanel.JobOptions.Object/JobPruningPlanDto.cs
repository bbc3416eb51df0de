/*
 * A pruning plan holding a list of ProfileDto entries, null until assigned.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.JobOptions.Object
{
    public class JobPruningPlanDto
    {
        public List<ProfileDto> Profiles { get; set; }
    }
}
