// Stand-in for the Control Service's system settings, languages and language jobs (see ControlServiceRecords).
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;

namespace RalmeNo.ControlService.Stub
{
    public class SystemOptionStub : ISystemOptionStubService
    {
        private readonly ControlServiceRecords records;

        public SystemOptionStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public string I18NCulture { get; private set; }

        public List<SystemSettingDto> GetByType(SystemSettingType type)
        {
            return records.Find<SystemSettingDto>(s => s.Type == type);
        }

        public List<SystemSettingDto> GetByType<T>(SystemSettingType type)
        {
            return GetByType(type);
        }

        public SystemSettingDto GetByTypeAndName<T>(SystemSettingType type, string name)
        {
            return records.First<SystemSettingDto>(s => s.Type == type && s.Name == name);
        }

        public SystemSettingDto GetSystemSettingById(string id)
        {
            return records.First<SystemSettingDto>(s => s.Id == id);
        }

        public bool Exit(string id)
        {
            return GetSystemSettingById(id) != null;
        }

        public void Create(SystemSettingDto setting)
        {
            if (Exit(setting.Id))
            {
                throw new InvalidOperationException("a system setting with id " + setting.Id + " exists");
            }
            setting.Id = setting.Id ?? Guid.NewGuid().ToString();
            records.Add(setting);
        }

        public void Update(SystemSettingDto setting)
        {
            records.Replace<SystemSettingDto>(s => s.Id == setting.Id, setting);
        }

        public void Delete(string id)
        {
            records.Remove<SystemSettingDto>(s => s.Id == id);
        }

        public List<LanguageDto> GetAllUsableLanguages()
        {
            return records.All<LanguageDto>();
        }

        public List<BaseJobDto> GetJobsByPlanCategory(PlanCategory category)
        {
            return records.Find<BaseJobDto>(j => j.Category == (int)category);
        }

        public IList<SubJobDto> GetAllSubJobsByParentJobID(string parentJobId)
        {
            return records.Find<SubJobDto>(j => j.ParentId == parentJobId);
        }

        public void DeleteJob(string jobId)
        {
            records.Remove<BaseJobDto>(j => j.Id == jobId);
            records.Remove<SubJobDto>(j => j.ParentId == jobId);
        }

        public void ReloadI18NMessage(string culture)
        {
            I18NCulture = culture;
        }

        public void LoadJobContext(SubJobDto subJob)
        {
            subJob.JobContext = records.First<JobContextDto>(c => c.JobId == subJob.Id);
        }
    }
}
