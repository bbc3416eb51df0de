namespace RalmeNo.GCommon.Contract.Server.Common
{
    public class Result
    {
    }
}
