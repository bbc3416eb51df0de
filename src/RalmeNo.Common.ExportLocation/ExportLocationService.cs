/*
 * Maps export locations to and from the generic ProfileDto storage. Id, Name and Farm are copied
 * directly, while Path, UserName, Password and Description are held as attributes of an Extension
 * XML element in ProfileDto.Extension, named after the ExtensionProperties values. The reads load
 * profiles through the injected ExportLocationStubService and convert each one, and every public
 * read passes needPassword as true, so the password is decrypted back into the DTO. The write-side
 * conversion through Convert2ProfileDto and SetExtension encrypts the password before it is placed
 * in the XML.
 */
namespace RalmeNo.Common.ExportLocation
{
    using RalmeNo.ControlPanel.Service;
    using RalmeNo.Common.Crypto;
    using RalmeNo.GCommon.Contract.Server.Common.ExportLocation;
    using RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object;
    using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class ExportLocationService : IMExportLocationService
    {
        public IExportLocationStubService ExportLocationStubService
        {
            get;
            set;
        }

        public ExportLocationDto GetLocationById(string id)
        {
            ProfileDto profile = this.ExportLocationStubService.Load(id);
            // A missing profile yields null rather than an exception.
            if (profile == null)
            {
                return null;
            }
            return this.Convert2ExportLocationDto(profile, true);
        }

        public IList<ExportLocationDto> LoadLocations()
        {
            List<ProfileDto> profiles = this.ExportLocationStubService.GetByType(ProfileType.ExportLocation);
            IList<ExportLocationDto> results = new List<ExportLocationDto>();
            // Profiles are converted in the stub's order, and a null entry adds null to the
            // results, since the converter returns null for it.
            profiles.ForEach(delegate(ProfileDto a)
            {
                results.Add(this.Convert2ExportLocationDto(a, true));
            });
            return results;
        }

        public IList<ExportLocationDto> GetLocationByFarmId(string farmId)
        {
            IList<ExportLocationDto> results = new List<ExportLocationDto>();
            List<ProfileDto> profiles = this.ExportLocationStubService.GetByFarmAndType(farmId, ProfileType.ExportLocation);
            profiles.ForEach(delegate(ProfileDto a)
            {
                results.Add(this.Convert2ExportLocationDto(a, true));
            });
            return results;
        }

        private ProfileDto Convert2ProfileDto(ExportLocationDto location)
        {
            if (location == null)
            {
                return null;
            }
            ProfileDto profile = new ProfileDto();
            profile.Id = location.Id;
            profile.Name = location.Name;
            // Type is always forced to ExportLocation, the same type that the reads above query
            // for.
            profile.Type = ProfileType.ExportLocation;
            profile.Farm = location.Farm;
            this.SetExtension(profile, location);
            return profile;
        }

        private ExportLocationDto Convert2ExportLocationDto(ProfileDto profile, bool needPassword = true)
        {
            if (profile == null)
            {
                return null;
            }
            ExportLocationDto location = new ExportLocationDto();
            location.Id = profile.Id;
            location.Name = profile.Name;
            location.Farm = profile.Farm;
            this.GetExtension(location, profile, needPassword);
            return location;
        }

        private void SetExtension(ProfileDto profile, ExportLocationDto location)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The attributes are set on a fresh root, so the stored XML holds only these four
            // attributes. GetExtension reads them back by the same names.
            xmlDoc.LoadXml("<Extension />");
            xmlDoc.DocumentElement.SetAttribute(ExtensionProperties.Path.ToString(), location.Path);
            xmlDoc.DocumentElement.SetAttribute(ExtensionProperties.Username.ToString(), location.UserName);
            // The password is the only value transformed here: it is unwrapped and encrypted to an
            // XML string, which GetExtension reverses with DecryptXmlAndWrapToBase64.
            xmlDoc.DocumentElement.SetAttribute(ExtensionProperties.Password.ToString(), DatabaseEncryptionUtil.UnWrapAndEncryptToXmlString(location.Password));
            xmlDoc.DocumentElement.SetAttribute(ExtensionProperties.Description.ToString(), location.Description);
            profile.Extension = xmlDoc.OuterXml;
        }

        private void GetExtension(ExportLocationDto location, ProfileDto profile, bool needPassword)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver set to null, external resources referenced by the stored XML are
            // not resolved while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(profile.Extension);
            // GetAttribute returns an empty string for a missing attribute, so absent values come
            // back empty rather than null.
            location.Path = xmlDoc.DocumentElement.GetAttribute(ExtensionProperties.Path.ToString());
            location.UserName = xmlDoc.DocumentElement.GetAttribute(ExtensionProperties.Username.ToString());
            if (needPassword)
            {
                location.Password = DatabaseEncryptionUtil.DecryptXmlAndWrapToBase64(xmlDoc.DocumentElement.GetAttribute(ExtensionProperties.Password.ToString()));
            }
            else
            {
                // When the password is not wanted, it is blanked rather than left null.
                location.Password = string.Empty;
            }
            location.Description = xmlDoc.DocumentElement.GetAttribute(ExtensionProperties.Description.ToString());
        }

        /// <summary>
        /// The member names, not their numeric values, become the stored attribute names, so
        /// renaming a member changes the XML format.
        /// </summary>
        public enum ExtensionProperties
        {
            Path,
            Username,
            Password,
            Description
        }
    }
}
