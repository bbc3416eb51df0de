/*
 * Picks the product type from the ProductType setting, falling back to DocAve when the setting is
 * missing or isn't a defined member.
 */
using System;
using RalmeNo.Common.AveLicense.Interfaces;
using RalmeNo.Common.Util;
using RalmeNo.GCommon.Contract.AveLicense;

namespace RalmeNo.Common.AveLicense.Impls
{
    public class AveLicenseController : ILicenseController
    {
        public ProductType GetBuildInProductType()
        {
            string value = AppSettings.GetIfExist("ProductType");
            ProductType productType;
            // TryParse also accepts numbers, so "99" parses but fails IsDefined and falls back; "
            // docave " matches after trimming, since case is ignored.
            if (!string.IsNullOrEmpty(value)
                && Enum.TryParse(value.Trim(), true, out productType)
                && Enum.IsDefined(typeof(ProductType), productType))
            {
                return productType;
            }
            return ProductType.DocAve;
        }
    }
}
