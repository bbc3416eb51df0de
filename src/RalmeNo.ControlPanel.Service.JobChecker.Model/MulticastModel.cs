/*
 * Declares an empty public class with no members or behaviour.
 */
namespace RalmeNo.ControlPanel.Service.JobChecker.Model
{
    public class MulticastModel
    {
    }
}
