/*
 * Declares string id generation for jobs, keyed by job type, and for plans.
 */
namespace RalmeNo.GCommon.Contract.Server.Service
{
    public interface IMIdService
    {
        string GenerateJobId(string jobType);

        string GeneratePlanId();
    }
}
