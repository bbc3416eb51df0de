/*
 * WCF contract for reading export locations: one by id, all of them, or those belonging to one
 * farm id. Both list results are returned as IList.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object;

namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation
{
    [ServiceContract]
    public interface IMExportLocationService
    {
        [OperationContract]
        ExportLocationDto GetLocationById(string id);

        [OperationContract]
        IList<ExportLocationDto> LoadLocations();

        [OperationContract]
        IList<ExportLocationDto> GetLocationByFarmId(string farmId);
    }
}
