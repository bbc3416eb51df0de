/*
 * Declares a yes-or-no check on a service's cache setting, given the service id.
 */
namespace RalmeNo.GCommon.Contract.Service
{
    public interface ICacheSettingValidateAspect
    {
        bool ValidateUsedCacheSetting(string serviceId);
    }
}
