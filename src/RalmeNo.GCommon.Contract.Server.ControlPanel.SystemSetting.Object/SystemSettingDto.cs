/*
 * Stored system setting with an id, a name, a SystemSettingType, an object-typed Content and raw
 * bytes.
 */
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.Common.RunOnce;
using RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    /// <summary>
    /// Content is typed as object, so only these four types, primitives, or types registered as
    /// known by other means can travel in it.
    /// </summary>
    [KnownType(typeof(SystemSettingContent))]
    [KnownType(typeof(LogManagerDto))]
    [KnownType(typeof(JobPruningRuleDto))]
    [KnownType(typeof(RunOnceDetailDto))]
    public class SystemSettingDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public SystemSettingType Type { get; set; }
        public object Content { get; set; }
        public byte[] BinaryData { get; set; }
    }
}
