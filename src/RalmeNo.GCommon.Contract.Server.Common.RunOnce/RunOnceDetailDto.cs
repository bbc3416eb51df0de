/*
 * Records one patch service's outcome by its full name and version, with free-text detail and a
 * success flag that defaults to false.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.RunOnce
{
    public class RunOnceDetailDto
    {
        public string PatchServiceFullName { get; set; }

        public string Version { get; set; }

        public string Detail { get; set; }

        public bool IsSuccessful { get; set; }
    }
}
