/*
 * Wraps a single Valid flag, returned by ValidateAgentAddress.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class ValidateResult
    {
        public bool Valid { get; set; }
    }
}
