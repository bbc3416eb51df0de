/*
 * Builds notification text prefixed with a localized product name, which is chosen from the
 * licensed product type. GetSubject and GetTitle join that name and the given text with a space,
 * so "Report" becomes the name followed by " Report". GetFormatString substitutes the name for {0}
 * in the given format.
 */
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings;
using RalmeNo.ControlPanel.API.I18N;

namespace RalmeNo.ControlPanel.API.Service.Notification
{
    class NotificationComponent : INotificationComponent
    {
        public string GetSubject(string moduleSubject)
        {
            return string.Format("{0} {1}", GetProductName(), moduleSubject);
        }

        public string GetTitle(string moduleTitle)
        {
            return string.Format("{0} {1}", GetProductName(), moduleTitle);
        }

        private string GetProductName()
        {
            // The two listed product types share one resource key; every other type falls back to
            // the default key.
            switch (LicenseWrapper.ProductType)
            {
                case ProductType.SMSP:
                case ProductType.SMSP_ENT:
                    {
                        return I18NEntity.Get("ControlPanel.API","SMSP 7");
                    }
                default:
                    {
                        return I18NEntity.Get("ControlPanel.API", "DocAve 6");
                    }
            }
        }

        public string GetFormatString(string format)
        {
            return string.Format(format, GetProductName());
        }
    }
}
