/*
 * Reports only success or failure. Success is false until set.
 */
namespace RalmeNo.GCommon.Contract.Server.Common
{
    public class Result
    {
        public bool Success { get; set; }
    }
}
