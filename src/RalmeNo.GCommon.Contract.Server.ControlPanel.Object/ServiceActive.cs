/*
 * Availability values, implicitly Enable 0, Active 1 and NotAvailable 2.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum ServiceActive
    {
        Enable,
        Active,
        NotAvailable
    }
}
