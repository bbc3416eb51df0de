/*
 * Exposes system profile operations through the IMSystemProfileService interface, with most
 * methods handing their arguments to the ISystemProfileService in the SystemProfileService
 * property and returning its result unchanged. No profile data is kept or transformed here, so any
 * behaviour change belongs in the wrapped service.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemProfile;
using RalmeNo.ControlPanel.Service.SystemProfile;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.API.Service.SystemProfile.API
{
    public class SystemProfileAPIService : IMSystemProfileService
    {
        /// <summary>
        /// Has to be assigned through the public setter before any forwarding method runs; while it
        /// is null, those calls throw a NullReferenceException.
        /// </summary>
        public ISystemProfileService SystemProfileService { get; set; }

        public string CreateSystemProfile(SystemProfileDto dto)
        {
            return this.SystemProfileService.CreateSystemProfile(dto);
        }

        public string UpdateSystemProfile(SystemProfileDto dto)
        {
            return this.SystemProfileService.UpdateSystemProfile(dto);
        }

        public List<SystemProfileDto> GetAllSystemProfile()
        {
            return this.SystemProfileService.GetAllSystemProfile();
        }

        public string DeleteSystemProfile(string id)
        {
            return SystemProfileService.DeleteSystemProfile(id);
        }

        /// <summary>
        /// The whole list goes to the service in one call rather than through DeleteSystemProfile
        /// once per id.
        /// </summary>
        public string DeleteSystemProfiles(List<string> ids)
        {
            return SystemProfileService.DeleteSystemProfiles(ids);
        }

        public List<SystemProfileDto> GetAllSystemProfileByStatus()
        {
            return SystemProfileService.GetAllSystemProfileByStatus();
        }

        public List<string> TestSystemProfile(SystemProfileDto dto)
        {
            return null;
        }

        public SystemProfileDto GetSystemProfileById(string id)
        {
            return SystemProfileService.GetSystemProfileById(id);
        }
        
        public List<OntapItemInfo> LoadLuns(ServiceDto media)
        {
            return SystemProfileService.LoadLuns(media);
        }

        /// <summary>
        /// The profile and binPath pass through untouched; any checks on them happen in the wrapped
        /// service.
        /// </summary>
        public List<OntapItemInfo> LoadCIFSShare(SystemProfileDto profile, string binPath)
        {
            return SystemProfileService.LoadCIFSShare(profile, binPath);
        }
    }
}
