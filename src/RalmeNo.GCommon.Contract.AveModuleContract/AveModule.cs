/*
 * A module described only by a settable Name, which stays null until assigned.
 */
namespace RalmeNo.GCommon.Contract.AveModuleContract
{
    public class AveModule
    {
        public string Name { get; set; }
    }
}
