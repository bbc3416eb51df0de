/*
 * Filter choice for FilterAgent; Contains is 0 and also its default.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum FilterMode
    {
        Contains,
        NotContains
    }
}
