namespace RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy.Object
{
    public class FilterPolicyInfo
    {
    }
}
