/*
 * A one-method contract that AveLicenseController implements from application settings.
 */
using RalmeNo.GCommon.Contract.AveLicense;

namespace RalmeNo.Common.AveLicense.Interfaces
{
    public interface ILicenseController
    {
        ProductType GetBuildInProductType();
    }
}
