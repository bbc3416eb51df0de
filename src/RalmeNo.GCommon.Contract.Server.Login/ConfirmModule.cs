/*
 * Declares an empty class used as the element type of UserConfirmDto's module lists.
 */
namespace RalmeNo.GCommon.Contract.Server.Login
{
    public class ConfirmModule
    {
    }
}
