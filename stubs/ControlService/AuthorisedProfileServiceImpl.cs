// Stand-in for the product's profile loader, which EmailSender resolves by this class's full name (see ControlServiceRecords).
using RalmeNo.ControlService.Stub;
using RalmeNo.GCommon.Contract.Server.Common.Profile;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.Common.Profile.Impl
{
    public class AuthorisedProfileServiceImpl : IMAuthorisedProfileService
    {
        private readonly ControlServiceRecords records;

        public AuthorisedProfileServiceImpl(ControlServiceRecords records)
        {
            this.records = records;
        }

        public ProfileDto Load<T>(string id)
        {
            return records.First<ProfileDto>(p => p.Id == id && p.Content is T);
        }
    }
}
