/*
 * Describes a plan by id, name, integer plan type and category, together with its notification
 * settings, target object information and attached profiles. The plan type is a plain int, so its
 * allowed values are not checked by this type.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Common;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object
{
    public class LogManagerPlanDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int PlanType { get; set; }
        public PlanCategory Category { get; set; }
        public NotificationDto Notification { get; set; }
        public ObjectInfoDto ObjectInfo { get; set; }
        public List<ProfileDto> Profiles { get; set; }
    }
}
