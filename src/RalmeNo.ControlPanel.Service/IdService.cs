/*
 * Builds ids from new GUIDs. A job id is the job type followed by 32 hex digits without hyphens,
 * so "LogManager" yields 42 characters. A plan id is the 36-character hyphenated form.
 */
using System;
using RalmeNo.GCommon.Contract.Server.Service;

namespace RalmeNo.ControlPanel.Service
{
    public class IdService : IMIdService
    {
        public string GenerateJobId(string jobType)
        {
            return jobType + Guid.NewGuid().ToString("N");
        }

        public string GeneratePlanId()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
