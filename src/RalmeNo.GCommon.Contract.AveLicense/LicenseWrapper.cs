/*
 * Reads the built-in product type from a license controller resolved by its full type name on
 * every access, with nothing cached. A resolved object that is not an ILicenseController makes the
 * cast throw.
 */
using RalmeNo.Common;
using RalmeNo.Common.AveLicense.Interfaces;

namespace RalmeNo.GCommon.Contract.AveLicense
{
    public static class LicenseWrapper
    {
        public static ProductType ProductType
        {
            get
            {
                return ((ILicenseController)AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.Common.AveLicense.Impls.AveLicenseController")).GetBuildInProductType();
            }
        }
    }
}
