/*
 * WCF contract for system profiles. Profiles can be created, updated, deleted singly or in bulk,
 * listed in full or by status, tested, and fetched by id. Create, update and delete answer with a
 * string, and test answers with a list of strings. The contract also loads OntapItemInfo lists:
 * LUNs for a media service, and CIFS shares for a profile and a bin path.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemProfile
{
    [ServiceContract]
    public interface IMSystemProfileService
    {
        [OperationContract]
        string CreateSystemProfile(SystemProfileDto dto);

        [OperationContract]
        string UpdateSystemProfile(SystemProfileDto dto);

        [OperationContract]
        List<SystemProfileDto> GetAllSystemProfile();

        [OperationContract]
        string DeleteSystemProfile(string id);

        [OperationContract]
        string DeleteSystemProfiles(List<string> ids);

        [OperationContract]
        List<SystemProfileDto> GetAllSystemProfileByStatus();

        [OperationContract]
        List<string> TestSystemProfile(SystemProfileDto dto);

        [OperationContract]
        SystemProfileDto GetSystemProfileById(string id);

        [OperationContract]
        List<OntapItemInfo> LoadLuns(ServiceDto media);

        [OperationContract]
        List<OntapItemInfo> LoadCIFSShare(SystemProfileDto profile, string binPath);
    }
}
