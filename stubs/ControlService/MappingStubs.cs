// Stand-ins for the Control Service's mappings: user, domain, language, template, column (profiles of type
// ColumnMapping) and content type mappings, each a record found by its id (see ControlServiceRecords).
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Service.ColumnMapping;
using RalmeNo.ControlPanel.Service.ContentTypeMapping;
using RalmeNo.ControlPanel.Service.LanguageMapping;
using RalmeNo.ControlPanel.Service.TemplateMapping;
using RalmeNo.ControlPanel.Service.UserAndDomainMapping;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping;

namespace RalmeNo.ControlService.Stub
{
    public class DomainAndUserStub : IDomainAndUserStubService
    {
        private readonly ControlServiceRecords records;

        public DomainAndUserStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public List<UserMappingDataContract> GetAllUserMappings()
        {
            return records.All<UserMappingDataContract>();
        }

        public UserMappingDataContract GetUserMapping(string id)
        {
            return records.First<UserMappingDataContract>(m => m.Id == id);
        }

        public List<NameAndIdDto> LoadUMNameAndIds()
        {
            return records.All<UserMappingDataContract>().Select(m => new NameAndIdDto { Id = m.Id, Name = m.Name }).ToList();
        }

        public List<DomainMappingDataContract> GetAllDoaminMappings()
        {
            return records.All<DomainMappingDataContract>();
        }

        public DomainMappingDataContract GetDomainMapping(string id)
        {
            return records.First<DomainMappingDataContract>(m => m.Id == id);
        }

        public List<NameAndIdDto> LoadDMNameAndIds()
        {
            return records.All<DomainMappingDataContract>().Select(m => new NameAndIdDto { Id = m.Id, Name = m.Name }).ToList();
        }

        public UserAndDomainMapping GetUserAndDomainMapping(string userMappingId, string domainMappingId)
        {
            return new UserAndDomainMapping { UserMapping = GetUserMapping(userMappingId), DomainMapping = GetDomainMapping(domainMappingId) };
        }
    }

    public class LanguageMappingStub : ILanguageMappingStubService
    {
        private readonly ControlServiceRecords records;

        public LanguageMappingStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public LanguageMappingDto GetMappingById(string id)
        {
            return records.First<LanguageMappingDto>(m => m.Id == id);
        }

        public List<LanguageMappingDto> GetAllLanguageMappings()
        {
            return records.All<LanguageMappingDto>();
        }

        public List<NameAndIdDto> GetAllLanguageMappingNameAndId()
        {
            return records.All<LanguageMappingDto>().Select(m => new NameAndIdDto { Id = m.Id, Name = m.Name }).ToList();
        }
    }

    public class TemplateMappingStub : ITemplateMappingStubService
    {
        private readonly ControlServiceRecords records;

        public TemplateMappingStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public TemplateMappingContract LoadTemplateMappingById(string id)
        {
            return records.First<TemplateMappingContract>(m => m.Id == id);
        }

        public List<NameAndIdDto> LoadTemplateMappingNameAndId()
        {
            return records.All<TemplateMappingContract>().Select(m => new NameAndIdDto { Id = m.Id, Name = m.Name }).ToList();
        }
    }

    public class ColumnMappingStub : IColumnMappingStubService
    {
        private readonly ControlServiceRecords records;

        public ColumnMappingStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public ProfileDto GetMappingById(string id)
        {
            return records.First<ProfileDto>(p => p.Type == ProfileType.ColumnMapping && p.Id == id);
        }

        public List<NameAndIdDto> LoadMappingNameAndId()
        {
            return records.Find<ProfileDto>(p => p.Type == ProfileType.ColumnMapping).Select(p => new NameAndIdDto { Id = p.Id, Name = p.Name }).ToList();
        }
    }

    public class ContentTypeMappingStub : IContentTypeMappingStubService
    {
        private readonly ControlServiceRecords records;

        public ContentTypeMappingStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public ContentMappingResponse GetMappingById(ContentMappingRequest request)
        {
            return records.First<ContentMappingResponse>(m => m.Id == request.Id);
        }

        public List<NameAndIdDto> GetAllMappingNameAndId()
        {
            return records.All<ContentMappingResponse>().Select(m => new NameAndIdDto { Id = m.Id, Name = m.Name }).ToList();
        }
    }
}
