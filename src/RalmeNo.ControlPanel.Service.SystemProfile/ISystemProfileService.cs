/*
 * Declares the system profile operations of the control panel service layer. Create, update and
 * both deletes return a string. Reads return SystemProfileDto objects or lists, and two loaders
 * return OntapItemInfo lists.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemProfile;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.ControlPanel.Service.SystemProfile
{
    public interface ISystemProfileService
    {
        string CreateSystemProfile(SystemProfileDto dto);

        string UpdateSystemProfile(SystemProfileDto dto);

        List<SystemProfileDto> GetAllSystemProfile();

        string DeleteSystemProfile(string id);

        string DeleteSystemProfiles(List<string> ids);

        List<SystemProfileDto> GetAllSystemProfileByStatus();

        SystemProfileDto GetSystemProfileById(string id);

        /// <summary>
        /// Unlike the other members here, this one takes a ServiceDto rather than a profile or an
        /// id.
        /// </summary>
        List<OntapItemInfo> LoadLuns(ServiceDto media);

        /// <summary>
        /// This is the only member with two parameters, a profile plus a path string.
        /// </summary>
        List<OntapItemInfo> LoadCIFSShare(SystemProfileDto profile, string binPath);
    }
}
