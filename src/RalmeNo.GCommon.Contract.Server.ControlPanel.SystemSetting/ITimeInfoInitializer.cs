/*
 * WCF contract with one operation that initializes time information and one that lists all
 * AveTimeZone entries.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.Common.TimeZone;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting
{
    [ServiceContract]
    public interface ITimeInfoInitializer
    {
        [OperationContract]
        void InitTimeInfo();

        [OperationContract]
        List<AveTimeZone> GetAllTimeZone();
    }
}
