/*
 * Builds and sends notification emails. Text is rendered with NVelocity from .vm files under the
 * install's Config folder, wrapped in an HTML view that embeds a logo, addressed from
 * semicolon-separated receiver lists, and sent through an SmtpClient configured from a
 * notification setting. The send methods call GetSmtpClient and AssemblyEmailMessage, which fills
 * a Velocity context, renders it through AssembleTemplate on a fresh engine from InitVelocity, and
 * adds the logo view through AllocateLogoImage. The license controller and system option service
 * are resolved lazily and cached in static fields shared by every caller, and the built-in product
 * type chooses the fallback logo. Other helpers filter report rules by job state, map job
 * categories to localized module names, find notification profiles with matching content, and
 * decrypt or encrypt stored passwords.
 */
namespace RalmeNo.ControlPanel.API.Service.Notification
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Security;
    using System.Text;

    using RalmeNo.Common;
    using RalmeNo.Common.AveLicense.Interfaces;
    using RalmeNo.Common.Util;
    using RalmeNo.ControlPanel.API.I18N;
    using RalmeNo.GCommon;
    using RalmeNo.GCommon.Contract.AveLicense;
    using RalmeNo.GCommon.Contract.Server.Common;
    using RalmeNo.GCommon.Contract.Server.Common.Notification.Object;
    using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
    using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
    using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;
    using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
    using RalmeNo.GCommon.Utility.Cryptography;

    using Commons.Collections;

    using NVelocity;
    using NVelocity.App;
    using NVelocity.Context;


    /// <summary>
    /// Obtain and contact the email container
    /// </summary>
    public static class NotificationUtil
    {
        #region Fields

        /// <summary>
        /// One logger for the whole class, keyed by the declaring type that reflection finds from
        /// this initializer.
        /// </summary>
        private static AveLogger logger = AveLogger.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The file location of email template
        /// </summary>
        public static string EmailTemplatePath = System.IO.Path.Combine(WebUtil.GetInstallPath(), "Config/emailVelocityTemplate");

        /// <summary>
        /// The path of logo
        /// </summary>
        private static string DocAveLogoPath = System.IO.Path.Combine(WebUtil.GetInstallPath(), "ClientBin/Image/Common/ralmeno_logo_205x65.png");

        /// <summary>
        /// The path of GaldaLor logo
        /// </summary>
        private static string GaldaLorLogoPath = System.IO.Path.Combine(WebUtil.GetInstallPath(), "ClientBin/Image/Common/nflag_205x65.png");

        /// <summary>
        /// The path of GaldaLor_IBM logo
        /// </summary>
        private static string GaldaLor_IBMLogoPath = System.IO.Path.Combine(WebUtil.GetInstallPath(), "ClientBin/Image/Common/iline_205x65.png");

        /// <summary>
        /// DefaultEncoding
        /// </summary>
        public static Encoding DefaultEncoding = Encoding.GetEncoding("UTF-8");

        #endregion

        #region Properties

        /// <summary>
        /// Reads the built-in product type from the license controller on every access; nothing is
        /// cached, so each logo lookup queries the license again.
        /// </summary>
        private static ProductType ProductType
        {
            get
            {
                try
                {
                    // The result decides which bundled logo EmailLogoPath returns when no custom
                    // logo is stored in system settings.
                    return LicenseController.GetBuildInProductType(); 
                }
                catch (Exception ex)
                {
                    // Any failure, including a controller that cannot be resolved, is logged and
                    // not rethrown, so building an email never fails here.
                    logger.Error(ex.Message, ex);
                    // On error the product is treated as DocAve, which makes EmailLogoPath return
                    // the DocAve logo.
                    return ProductType.DocAve;
                }
            }
        }

        /// <summary>
        /// The address of logo
        /// </summary>
        public static string EmailLogoPath
        {
            // Picks the bundled logo file for the current product type. An unlisted type falls
            // back to the DocAve logo, the same file as the explicit DocAve case.
            get
            {
                switch (ProductType)
                {
                    case ProductType.GaldaLor:
                        return GaldaLorLogoPath;
                    case ProductType.DocAve:
                        return DocAveLogoPath;
                    case ProductType.GaldaLorIBM:
                        return GaldaLor_IBMLogoPath;
                    default:
                        return DocAveLogoPath; 
                }
            }

            // Writes into whichever of the three path fields matches the current product type,
            // with the same DocAve fallback as the getter.
            private set
            {
                switch (ProductType)
                {
                    case ProductType.GaldaLor:
                        GaldaLorLogoPath = value;
                        break;
                    case ProductType.DocAve:
                        DocAveLogoPath = value;
                        break;
                    case ProductType.GaldaLorIBM:
                        GaldaLor_IBMLogoPath = value;
                        break;
                    default:
                        DocAveLogoPath = value;
                        break;
                }
            }
        }

        /// <summary>
        /// The controller is resolved by type name from the platform service manager on first
        /// access and then cached in a static field shared by all callers.
        /// </summary>
        public static ILicenseController LicenseController
        {
            get
            {
                // Assigning null through the setter clears the cache, so the next read resolves a
                // new instance.
                if (licenseController == null)
                    licenseController = (ILicenseController)AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.Common.AveLicense.Impls.AveLicenseController");
                return licenseController;
            }
            set
            {
                // Replaces the cached controller. Later ProductType and EmailLogoPath reads use
                // the assigned instance without resolving.
                licenseController = value;
            }
        }

        /// <summary>
        /// Resolved lazily by type name and cached in the same way as LicenseController.
        /// AllocateLogoImage reads the custom logo through it.
        /// </summary>
        public static ISystemOptionService SystemSettingService
        {
            get
            {
                // If the resolve returns null, the field stays null and AllocateLogoImage uses the
                // bundled product logo.
                if (systemSettingService == null)
                    systemSettingService = (ISystemOptionService)AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.ControlPanel.API.Service.SystemOption.SystemOptionService");
                return systemSettingService;
            }
            set
            {
                systemSettingService = value;
            }
        }

        private static ILicenseController licenseController;

        private static ISystemOptionService systemSettingService;

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Initialization the velocity
        /// </summary>
        /// <returns>Velocity Engine</returns>
        private static VelocityEngine InitVelocity()
        {
            // A new engine is built and initialized on each render, so template loading and
            // parsing are repeated for every email.
            VelocityEngine ve = new VelocityEngine();
            ExtendedProperties ep = new ExtendedProperties();
            // Templates are loaded from disk only, rooted at EmailTemplatePath. A template name
            // such as "Summary.vm" is looked up in that folder.
            ep.AddProperty("resource.loader", "file");
            ep.AddProperty("file.resource.loader.path", EmailTemplatePath);
            // Both template reading and merged output use UTF-8, matching DefaultEncoding, which
            // the message body and subject use.
            ep.AddProperty("input.encoding", "UTF-8");
            ep.AddProperty("output.encoding", "UTF-8");
            ve.Init(ep);
            return ve;
        }

        /// <summary>
        /// Assembly the email template
        /// </summary>
        /// <param name="title">Email title</param>
        /// <param name="contentType">The content type of email</param>
        /// <param name="moduleName">The name of group</param>
        /// <param name="jobDetailMap">The detail map of job</param>
        /// <param name="errorMsg">The error message if error occurred in sending mail</param>
        /// <param name="emailType">email template</param>
        /// <returns>velocity content</returns>
        public static string AssembleTemplate(
            string title,
            int contentType,
            string moduleName,
            Dictionary<string, string> jobDetailMap,
            string errorMsg = null,
            EmailTemplate emailType = EmailTemplate.Summary)
        {
            // The keys put here are the names the .vm templates reference. "module" holds the
            // localized label and "value" holds the module name from GenerateModuleName or the
            // caller.
            IContext context = new VelocityContext();
            context.Put("title", title);
            context.Put("contentType", contentType);
            context.Put("module", I18NEntity.Get("ControlPanel.API", "Module"));
            context.Put("value", moduleName);
            // Here the job details stay a flat string dictionary. The DTO overload of
            // AssemblyEmailMessage passes an object dictionary or a nested context under the same
            // key.
            context.Put("jobDetailMap", jobDetailMap);
            // A null errorMsg is still put into the context, so the template sees the key as
            // missing or empty and not as a text value.
            context.Put("errorMsg", errorMsg);
            return AssembleTemplate(context, emailType);
        }

        /// <summary>
        /// Assemble Template
        /// </summary>
        /// <param name="context">Velocity IContext</param>
        /// <param name="emailType">email template</param>
        /// <returns>velocity content</returns>
        private static string AssembleTemplate(IContext context, EmailTemplate emailType)
        {
            // The template file name comes from the enum member name. For example,
            // EmailTemplate.Summary resolves to "Summary.vm" under EmailTemplatePath.
            VelocityEngine ve = InitVelocity();
            string templatename = string.Format("{0}.vm", emailType.ToString());
            logger.Debug("email template file name = {0}", templatename);
            // GetTemplate throws if the file cannot be found or parsed under the loader path, and
            // that exception reaches the caller.
            Template template = ve.GetTemplate(templatename);
            string txt = string.Empty;
            using (StringWriter sw = new StringWriter())
            {
                // The whole template is merged into an in-memory writer, so the rendered body is
                // returned as one string.
                template.Merge(context, sw);
                txt = sw.ToString();
            }
            return txt;
        }

        /// <summary>
        /// Assembly the email  message
        /// </summary>
        /// <param name="notificationMessage">The email of address</param>
        /// <param name="moduleName">The group name of module</param>
        /// <param name="errorMsg">The error message if error occurred in sending mail</param>
        /// <param name="emailType">email template type</param>
        /// <returns>Message of email</returns>
        public static MailMessage AssemblyEmailMessage(NotificationMessage notificationMessage, string moduleName, string errorMsg = null, EmailTemplate emailType = EmailTemplate.Summary)
        {
            // A message without its notification setting is rejected as well, because the sender
            // address is read from that setting.
            if (notificationMessage == null || notificationMessage.NotificationSetting == null)
            {
                throw new ArgumentNullException("notificationMessage");
            }

            MailMessage mm = new MailMessage();
            // MailAddress throws FormatException when the configured sender is not a valid
            // address.
            mm.From = new MailAddress(notificationMessage.NotificationSetting.Sender);
            mm.BodyEncoding = DefaultEncoding;
            mm.SubjectEncoding = DefaultEncoding;
            mm.Subject = notificationMessage.Subject;
            mm.Priority = notificationMessage.Notification.Priority;
            // The content type is passed as an int so the template can compare it numerically.
            string body = AssembleTemplate(notificationMessage.Title, (int)notificationMessage.Notification.ContentType, moduleName, notificationMessage.JobDetailMap, errorMsg, emailType);
            // Only HTML notifications get the logo header and the extra image blocks, which
            // AllocateLogoImage adds as an HTML alternate view.
            if (notificationMessage.Notification.ContentType == ContentType.Html)
            {
                AllocateLogoImage(mm, body, notificationMessage.Images);
                mm.IsBodyHtml = true;
            }
            else
            {
                mm.IsBodyHtml = false;
            }

            // Body is set in both branches. With HTML the alternate view added above carries the
            // logo version, and Body keeps the bare rendered text.
            mm.Body = body;
            // Recipients are not added by this overload, so the To list in this log entry is empty
            // unless the caller adds recipients afterwards.
            logger.Debug("From {0} To {1} ,Email body is {2}", mm.From.Address, mm.To.ToString(), mm.Body);
            return mm;
        }

        #endregion

        #region UserSettings

        /// <summary>
        /// Send sync email
        /// </summary>
        /// <param name="dto">The email of address</param>
        /// <param name="emailDto">The email dto</param>
        public static void SendSyncEmail(NotificationSettingDto dto, EmailMessageDto emailDto)
        {
            // Both arguments are checked before any SMTP client or message is created, so nothing
            // needs disposing when they are invalid.
            if (dto == null)
            {
                throw new ArgumentNullException("notification setting");
            }

            if (emailDto == null)
            {
                throw new ArgumentNullException("email");
            }

            // Handle the smtp/send mail
            using (SmtpClient smtpClient = GetSmtpClient(dto))
            using (MailMessage mm = AssemblyEmailMessage(dto, emailDto))
            {
                // Sending blocks the calling thread until the server accepts the message, for at
                // most the five-hour timeout set in GetSmtpClient. The using blocks then dispose
                // the message, its attachment streams and the client even when Send throws.
                smtpClient.Send(mm);
            }
        }

        /// <summary>
        /// Assembles the email message.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <param name="emailDto">The email dto.</param>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <returns>Message of email</returns>
        public static MailMessage AssemblyEmailMessage(NotificationSettingDto dto, EmailMessageDto emailDto, string moduleName = null, string errorMsg = null)
        {
            // Unlike the NotificationMessage overload, this one always produces an HTML message
            // with the logo header, whatever emailDto.ContentType says. The content type is only
            // passed to the template.
            MailMessage mm = new MailMessage();
            mm.From = new MailAddress(dto.Sender);
            mm.Subject = emailDto.Subject;
            mm.BodyEncoding = DefaultEncoding;
            mm.SubjectEncoding = DefaultEncoding;

            IContext context = new VelocityContext();
            context.Put("title", emailDto.Title);
            // This overload also exposes the subject to the template, which the other
            // AssembleTemplate overload does not.
            context.Put("subject", emailDto.Subject);
            context.Put("contentType", (int)emailDto.ContentType);
            context.Put("module", I18NEntity.Get("ControlPanel.API", "Module"));
            context.Put("value", moduleName);
            context.Put("errorMsg", errorMsg);
            // Pre-rendered body text takes priority. When Body is non-empty, "jobDetailMap" is
            // never set, and the template receives the text under "content".
            if (!string.IsNullOrEmpty(emailDto.Body))
            {
                context.Put("content", emailDto.Body);
            }
            else
            {
                // For the DataProtection template the detail map is wrapped in a Velocity context,
                // so the template reads entries as context properties and not as dictionary
                // entries.
                if (emailDto.EmailTemplate == EmailTemplate.DataProtection)
                {
                    // The direct cast throws InvalidCastException when DetailMap holds anything
                    // other than a Dictionary<string, object>, or another type derived from it. A
                    // null map casts to null and becomes an empty context.
                    context.Put("jobDetailMap", ConvertDetailMap((Dictionary<string, object>)emailDto.DetailMap));
                }
                else
                {
                    // Other templates receive the dictionary itself. A null DetailMap is put as
                    // null.
                    context.Put("jobDetailMap", (Dictionary<string, object>)emailDto.DetailMap);
                }
            }

            string body = AssembleTemplate(context, emailDto.EmailTemplate);
            // The rendered body only reaches the message through the alternate view built here.
            // mm.Body itself is left unset in this overload.
            AllocateLogoImage(mm, body, emailDto.Images);
            mm.IsBodyHtml = true;
            foreach (var receiver in GetReceivers(emailDto.Receivers))
            {
                mm.To.Add(receiver);
            }

            foreach (var receiver in GetReceivers(emailDto.CcReceivers))
            {
                mm.CC.Add(receiver);
            }

            foreach (var receiver in GetReceivers(emailDto.BccReceivers))
            {
                mm.Bcc.Add(receiver);
            }

            // An attachment is added only when both the bytes and a file name are present. A name
            // alone or bytes alone are ignored.
            if (emailDto.Attachment != null && !string.IsNullOrEmpty(emailDto.AttachmentName))
            {
                string fileType = string.Empty;
                // The MIME type is chosen from the file extension, compared without regard to
                // case. For example, "Report.PDF" gets application/pdf, and any other name, such
                // as "export.csv", gets application/zip.
                if (emailDto.AttachmentName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    fileType = "application/pdf";
                }
                else
                {
                    fileType = "application/zip";
                }

                // The stream wraps the DTO's byte array and is owned by the attachment, so
                // disposing the message disposes it. Callers must dispose the returned message.
                Stream exportFileStream = new MemoryStream(emailDto.Attachment);
                exportFileStream.Position = 0;
                mm.Attachments.Add(new Attachment(exportFileStream, emailDto.AttachmentName, fileType));
            }

            return mm;
        }

        /// <summary>
        /// Copies a flat dictionary into a Velocity context, one entry per key. A null dictionary
        /// yields an empty context, not null.
        /// </summary>
        private static IContext ConvertDetailMap(Dictionary<string, object> dictionary)
        {
            IContext jobDetail = new VelocityContext();
            if (dictionary != null)
            {
                foreach (KeyValuePair<string, object> keyValuePair in dictionary)
                {
                    jobDetail.Put(keyValuePair.Key, keyValuePair.Value);
                }
            }

            return jobDetail;
        }

        /// <summary>
        /// Converts a dictionary into a Velocity context, recursing into any value that is itself a
        /// dictionary. A two-level map therefore becomes a context whose inner entries are contexts
        /// too.
        /// </summary>
        private static IContext GenerateJobDetail(System.Collections.IDictionary detailMap)
        {
            IContext jobDetail = new VelocityContext();
            // Each key is cast to string by the foreach, so a dictionary with non-string keys
            // throws InvalidCastException.
            foreach (string key in detailMap.Keys)
            {
                if (detailMap[key] is System.Collections.IDictionary)
                {
                    jobDetail.Put(key, GenerateJobDetail((System.Collections.IDictionary)detailMap[key]));
                }
                else
                {
                    jobDetail.Put(key, detailMap[key]);
                }
            }

            return jobDetail;
        }

        /// <summary>
        /// Send async email
        /// </summary>
        /// <param name="dto">The email of address</param>
        /// <param name="emailDto">The email dto</param>
        public static void SendAsyncEmail(NotificationSettingDto dto, EmailMessageDto emailDto)
        {
            // The argument checks and the message assembly run synchronously, so their exceptions
            // reach the caller. Only the SMTP transfer runs asynchronously.
            if (dto == null)
            {
                throw new ArgumentNullException("notification setting");
            }

            if (emailDto == null)
            {
                throw new ArgumentNullException("email message");
            }

            SmtpClient smtpClient = GetSmtpClient(dto);
            // The client and message are not in using blocks here, because they must stay alive
            // until the asynchronous send finishes.
            MailMessage mm = AssemblyEmailMessage(dto, emailDto);
            // The completion handler owns the cleanup. It disposes the message and then the client
            // whether the send succeeded, failed or was cancelled.
            smtpClient.SendCompleted += (sender, e) => { DisposeMailMessage(mm); smtpClient.Dispose(); };
            // The message is also passed as the user token. The method returns at once and reports
            // no result or error to the caller.
            smtpClient.SendAsync(mm, mm); //Async 
        }

        /// <summary>
        /// Allocate logo Image
        /// </summary>
        /// <param name="mm">Mail Message</param>
        /// <param name="body">email body</param>
        private static void AllocateLogoImage(MailMessage mm, string body, List<ImageDto> images = null)
        {
            if (mm == null)
            {
                throw new ArgumentNullException("mm");
            }

            // The full rendered body is written to the debug log before the logo is added.
            logger.Debug(string.Format("MaiMessage body is {0}", body));
            byte[] bytes = null;
            // A custom logo stored in system settings takes priority over the bundled product
            // logo.
            if (SystemSettingService != null)
            {
                bytes = SystemSettingService.GetLogoImage();
            }

            LinkedResource lr = null;
            int? width = null;
            int? height = null;
            // A null or zero-length custom logo counts as missing and the bundled PNG is used.
            if (bytes != null && bytes.Length > 0)
            {
                // The image is decoded only to read its pixel size, so the <img> tag matches the
                // custom logo's real dimensions. Invalid image bytes make the Bitmap constructor
                // throw.
                using (Bitmap image = new Bitmap(new MemoryStream(bytes)))
                {
                    width = image.Width;
                    height = image.Height;
                }

                // A second stream over the same bytes is used for the embedded resource, because
                // the Bitmap above has already been disposed.
                lr = new LinkedResource(new MemoryStream(bytes), "image/jpeg");
            }
            else
            {
                // The bundled logo is loaded from the file path for the current product type. Its
                // width and height stay null, so the tag below uses 205 by 65, matching the
                // bundled files.
                lr = new LinkedResource(EmailLogoPath, "image/png");
            }

            // This id must match both the cid: reference in the <img> tag and the LinkedResource
            // ContentId set below, or mail clients cannot show the embedded logo.
            string logoName = "weblogo";

            StringBuilder sb = new StringBuilder();
            // The logo tag and a line break come before the rendered body. For example, a 300 by
            // 90 custom logo yields Width='300' Height='90', and the bundled one yields 205 by 65.
            sb.AppendFormat(
                "<img src=\"cid:{0}\" Width='{1}' Height='{2}' /><br>{3}",
                logoName,
                width ?? 205,
                height ?? 65,
                body);
            if (images != null)
            {
                foreach (var image in images)
                {
                    // A fixed size is written only when both width and height are non-zero.
                    // Otherwise the image is shown at its natural size, still offset by Left and
                    // Top.
                    if (image.Width != 0 && image.Height != 0)
                    {
                        // Each image is linked by its SourceUrl, not embedded. Only the logo
                        // travels inside the message.
                        sb.AppendFormat(
                            "<div style='margin-left:{3}px;margin-top:{4}px;'><span>{5}</span><img src='{0}' width='{1}' height='{2}' /><span>{6}</span></div>",
                            image.SourceUrl,
                            image.Width,
                            image.Height,
                            image.Left,
                            image.Top,
                            image.LeftText,
                            image.RightText);
                    }
                    else
                    {
                        sb.AppendFormat(
                            "<div style='margin-left:{1}px;margin-top:{2}px;'><span>{3}</span><img src='{0}' /><span>{4}</span></div>",
                            image.SourceUrl,
                            image.Left,
                            image.Top,
                            image.LeftText,
                            image.RightText);
                    }
                }
            }

            // The logo header, the body and the image blocks form a single UTF-8 text/html
            // alternate view. Calling this twice on one message would add two views.
            AlternateView av =
                AlternateView.CreateAlternateViewFromString(sb.ToString(), DefaultEncoding, "text/html");
            // The content id is set only now, after both branches have created the resource, so it
            // applies to a custom and a bundled logo alike.
            lr.ContentId = logoName;
            av.LinkedResources.Add(lr);
            mm.AlternateViews.Add(av);
        }

        /// <summary>
        /// Obtain receivers
        /// </summary>
        /// <param name="receivers">receivers</param>
        /// <returns>HashSet</returns>
        public static HashSet<string> GetReceivers(string receivers)
        {
            // Splits on ';' only. A comma-separated list stays one entry, and
            // MailAddressCollection.Add later parses that entry.
            logger.Debug("receivers is " + receivers);
            if (!string.IsNullOrEmpty(receivers))
            {
                string[] strs = receivers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                HashSet<string> hash = new HashSet<string>();
                foreach (string str in strs)
                {
                    if (!string.IsNullOrEmpty(str.Trim()))
                    {
                        hash.Add(str.Trim());
                    }
                }

                return hash;
            }
            else
            {
                logger.Debug("receivers is null or empty");
                // Null or empty input yields an empty set, so callers can enumerate the result
                // without a null check.
                return new HashSet<string>();
            }
        }

        /// <summary>
        /// Gets the receivers.
        /// </summary>
        /// <param name="users">The users.</param>
        /// <returns>List.</returns>
        public static List<string> GetReceivers(List<UserSetting> users)
        {
            // Merges every user's receiver list into one list without duplicates, in the order
            // each address first appears. For example, users "a;b" and "b;c" give [a, b, c].
            List<string> result = new List<string>();
            if (users != null)
            {
                foreach (var s in users)
                {
                    foreach (var item in GetReceivers(s.Receivers))
                    {
                        // Duplicates are checked case-sensitively with List.Contains, the same way
                        // as the HashSet in the string overload.
                        if (!result.Contains(item))
                        {
                            result.Add(item);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// checkrules
        /// </summary>
        /// <param name="jobState">state of job</param>
        /// <param name="notificationLevel">SendReportRule</param>
        /// <returns>Bool</returns>
        public static bool CheckSendRule(int jobState, ReportLevel notificationLevel)
        {
            // The job state is a raw integer code. Each level below accepts a fixed set of codes,
            // and any other combination returns false.
            logger.Debug(string.Format("Check send rule jobStat={0} ReportLevel={1}", jobState, notificationLevel));
            switch (notificationLevel)
            {
                // None always suppresses the report, and DetailAndSummary always allows it,
                // whatever the state.
                case ReportLevel.None:
                    return false;
                case ReportLevel.DetailAndSummary:
                    return true;
                case ReportLevel.DetailSuccessOnly:
                    // DetailSuccessOnly accepts only state 2.
                    if (jobState == 2)
                    {
                        return true;
                    }

                    break;
                case ReportLevel.DetailFailureOnly:
                    // DetailFailureOnly accepts only state 3.
                    if (jobState == 3)
                    {
                        return true;
                    }

                    break;
                case ReportLevel.DetailWarnings:
                    // DetailWarnings accepts states 4, 6 and 7.
                    if (jobState == 7 || jobState == 6 || jobState == 4)
                    {
                        return true;
                    }

                    break;
                case ReportLevel.SummarySuccessAndFailure:
                    // SummarySuccessAndFailure accepts states 2 and 3. For example, jobState 3
                    // returns true here but false under DetailSuccessOnly.
                    if (jobState == 2 || jobState == 3)
                    {
                        return true;
                    }

                    break;
                case ReportLevel.SummarySuccessAndWarnings:
                    // SummarySuccessAndWarnings accepts state 2 together with the warning states
                    // 4, 6 and 7.
                    switch (jobState)
                    {
                        case 2:
                        case 7:
                        case 6:
                        case 4:

                            return true;
                    }

                    break;
                case ReportLevel.SummaryWarningAndFailure:
                    // SummaryWarningAndFailure accepts state 3 together with 4, 6 and 7.
                    switch (jobState)
                    {
                        case 3:
                        case 7:
                        case 6:
                        case 4:
                            return true;
                    }

                    break;
                default:
                    return false;
            }

            // Reached when a level's state test did not match, after its break.
            return false;
        }

        /// <summary>
        /// Get SMTP Client
        /// </summary>
        /// <param name="dto">Notification Dto</param>
        /// <returns>SMTP Client</returns>
        public static SmtpClient GetSmtpClient(NotificationSettingDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("notification setting");
            }

            // The client sends directly over the network. Host, port, credentials, timeout and SSL
            // are all taken from the notification setting.
            SmtpClient smtpClient = new SmtpClient();
            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpClient.Host = dto.OutgoingMailServer;
            // Only ports from 1 to 65535 are applied. Zero, a negative or an out-of-range value
            // leaves SmtpClient's default port.
            if (dto.Port > 0 && dto.Port < 65536)
            {
                smtpClient.Port = dto.Port;
            }

            // If either the user name or the password is empty, the client authenticates with the
            // process's default credentials.
            if (string.IsNullOrEmpty(dto.UserName) || string.IsNullOrEmpty(dto.Password))
            {
                smtpClient.UseDefaultCredentials = true;
            }
            else
            {
                // The stored password is encrypted, so it is decrypted through DecryptedKeyFromDB
                // before the credential is built.
                NetworkCredential mailAuthentication = new NetworkCredential(dto.UserName, DecryptedKeyFromDB(dto.Password));
                smtpClient.UseDefaultCredentials = false;
                if (dto.SecurePasswordAuthentication)
                {
                    // With secure password authentication, the credential is requested for the
                    // configured host, port and the "NTLM" scheme. The port has already been set
                    // above, so the lookup uses the final value.
                    smtpClient.Credentials = mailAuthentication.GetCredential(smtpClient.Host, smtpClient.Port, "NTLM");
                }
                else
                {
                    smtpClient.Credentials = mailAuthentication;
                }
            }

            // set send email time out is 5 hours 
            smtpClient.Timeout = 5 * 60 * 60 * 1000;
            // SSL follows the setting's flag, whatever port was chosen.
            smtpClient.EnableSsl = dto.SslAuthentication;
            // The log includes the host, port, user name and SSL flag, but never the password.
            logger.Debug(string.Format(
                "The SMTP client information: host: {0}, port: {1}, username: {2}, enable SSL: {3}",
                smtpClient.Host,
                smtpClient.Port,
                dto.UserName,
                smtpClient.EnableSsl));

            return smtpClient;
        }

        /// <summary>
        /// DisposeMailMessage
        /// </summary>
        /// <param name="mm">MailMessage</param>
        public static void DisposeMailMessage(MailMessage mm)
        {
            // A null message is ignored. Exceptions from Dispose are logged and swallowed, so the
            // async completion handler can still dispose the client afterwards.
            if (mm != null)
            {
                try
                {
                    mm.Dispose();
                }
                catch (Exception e)
                {
                    logger.Error("Mail Message dispose error", e);
                }
            }
        }

        /// <summary>
        /// Protect to close stream
        /// </summary>
        /// <param name="stream">stream need to close</param>
        public static void CloseIOSafely(Stream stream)
        {
            // Closes a stream without letting a close error propagate. A null stream is ignored,
            // and failures are only logged.
            if (stream != null)
            {
                try
                {
                    stream.Close();
                }
                catch (Exception e)
                {
                    logger.Error(e.Message, e);
                }
            }
        }


        /// <summary>
        /// GenerateModuleName
        /// </summary>
        /// <param name="jobDto">baseJobDto</param>
        /// <returns>moduleName</returns>
        public static string GenerateModuleName(BaseJobDto jobDto)
        {
            // A null job yields an empty name, the same result as an unlisted category.
            if (jobDto == null)
            {
                return string.Empty;
            }

            // The integer category is cast to PlanCategory, and each case returns the localized
            // display name from the "ControlPanel.API" resources. A value without a case returns
            // an empty string.
            switch ((PlanCategory)jobDto.Category)
            {
                case PlanCategory.GranularBackup:

                    return I18NEntity.Get("ControlPanel.API", "Granular Backup");
                case PlanCategory.Administrator:
                    return I18NEntity.Get("ControlPanel.API", "Administrator");
                case PlanCategory.ContentManager:
                    return I18NEntity.Get("ControlPanel.API", "Content Manager");
                case PlanCategory.GranularRestore:
                    return I18NEntity.Get("ControlPanel.API", "Granular Restore");
                case PlanCategory.Replicato:
                    return I18NEntity.Get("ControlPanel.API", "Replicator");
                case PlanCategory.PlatformBackup:
                    return I18NEntity.Get("ControlPanel.API", "Platform Backup");
                case PlanCategory.PlatformRestore:
                    return I18NEntity.Get("ControlPanel.API", "Platform Restore");
                case PlanCategory.PlatformMigrationDatabase:
                    return I18NEntity.Get("ControlPanel.API", "Platform Database Migration");
                case PlanCategory.PlatformMigrationIndex:
                    return I18NEntity.Get("ControlPanel.API", "Platform Index Migration");
                case PlanCategory.ConfigurationBackup:
                    return I18NEntity.Get("ControlPanel.API", "Farm Rebuild");
                case PlanCategory.ConvertStubtoContent:
                    return I18NEntity.Get("ControlPanel.API", "Convert Stub to Content");
                case PlanCategory.ScheduledStorageManager:
                    return I18NEntity.Get("ControlPanel.API", "Scheduled Storage Manager");
                case PlanCategory.OrphanBlobCleanup:
                    return I18NEntity.Get("ControlPanel.API", "Clean Up Orphan BLOBs");
                case PlanCategory.DeploymentManager:
                    return I18NEntity.Get("ControlPanel.API", "Deployment Manager");
                case PlanCategory.ReportCenter:
                    return I18NEntity.Get("ControlPanel.API", "Report Center");
                case PlanCategory.Archive:
                    return I18NEntity.Get("ControlPanel.API", "Archiver");
                case PlanCategory.Connector:
                    return I18NEntity.Get("ControlPanel.API", "Connector");
                case PlanCategory.ArchiveRestore:
                    return I18NEntity.Get("ControlPanel.API", "Archiver Restore");
                case PlanCategory.LogData:
                    return I18NEntity.Get("ControlPanel.API", "Log Manager");
                case PlanCategory.DocumentVersionRetention:
                    return I18NEntity.Get("ControlPanel.API", "Archiver Retention");
                case PlanCategory.JobResultCleanup:
                    return I18NEntity.Get("ControlPanel.API", "Job Pruning");
                case PlanCategory.PlatformMaintenanceMode:
                    return I18NEntity.Get("ControlPanel.API", "Platform Maintenance Manager");
                case PlanCategory.FileSystemDataMigration:
                    return I18NEntity.Get("ControlPanel.API", "File System Migration");
                case PlanCategory.SP2007Migration:
                    return I18NEntity.Get("ControlPanel.API", "SharePoint 2007 Migration");
                case PlanCategory.ERoomMigration:
                    return I18NEntity.Get("ControlPanel.API", "eRoom Migration");
                case PlanCategory.LiveLinkMigration:
                    return I18NEntity.Get("ControlPanel.API", "LiveLink Migration");
                case PlanCategory.LotusNotes:
                    return I18NEntity.Get("ControlPanel.API", "Lotus Notes Migration");
                case PlanCategory.ExchangePublicFolderMigration:
                    return I18NEntity.Get("ControlPanel.API", "Exchange Public Folder Migration");
                case PlanCategory.DataProtectionDiscovery:
                    return I18NEntity.Get("ControlPanel.API", "eDiscovery");
                case PlanCategory.DataManager:
                    return I18NEntity.Get("ControlPanel.API", "Data Manager");
                // The three VM categories share one localized name, so backup, restore and
                // migration jobs all report the same module.
                case PlanCategory.VMBackup:
                case PlanCategory.VMRestore:
                case PlanCategory.VMMigration:
                    return I18NEntity.Get("ControlPanel.API", "Vault");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Filter the same profile
        /// </summary>
        /// <param name="profile">profile</param>
        /// <param name="profiles"><Profile/param>
        /// <returns><Profile/returns>
        public static IEnumerable<ProfileDto> GetSameProfile(ProfileDto profile, IEnumerable<ProfileDto> profiles)
        {
            // The profile with the same Id as the given one is excluded, and the rest are compared
            // by notification content. Where is deferred, so the comparison runs only when the
            // result is enumerated.
            IEnumerable<ProfileDto> dto = profiles
                    .Where(p => p.Id != profile.Id && EqualsContent(p, profile));
            return dto;
        }

        /// <summary>
        /// Filter the same profile
        /// </summary>
        /// <param name="p">p</param>
        /// <param name="dto">NotificationDto</param>
        /// <returns><Profile/returns>
        public static IEnumerable<ProfileDto> GetSameProfile(NotificationDto dto, IEnumerable<ProfileDto> profiles)
        {
            // Returns every profile whose content matches the given notification settings. No Id
            // is excluded here, because a bare NotificationDto has no profile Id.
            IEnumerable<ProfileDto> profilesSame = profiles.Where(p => EqualsContent(dto, p));
            return profilesSame;
        }

        /// <summary>
        /// EqualsContent
        /// </summary>
        /// <param name="p">ProfileDto</param>
        /// <param name="profile">ProfileDto</param>
        /// <returns>bool</returns>
        private static bool EqualsContent(ProfileDto p, ProfileDto profile)
        {
            // Only a profile that holds notification content and has a different Id, compared
            // ordinally, is compared. Anything else counts as not equal.
            if (p.Content is NotificationDto && string.Equals(p.Id, profile.Id, StringComparison.Ordinal) == false)
            {
                NotificationDto notificationProfile = p.Content as NotificationDto;
                return EqualsContent(notificationProfile, profile);
            }

            return false;
        }

        /// <summary>
        /// EqualsContent
        /// </summary>
        /// <param name="dto">NotificationDto</param>
        /// <param name="profile">ProfileDto</param>
        /// <returns>bool</returns>
        private static bool EqualsContent(NotificationDto dto, ProfileDto profile)
        {
            // A null dto, or a profile whose content is not a NotificationDto, never matches.
            if (dto != null && profile.Content is NotificationDto)
            {
                NotificationDto dtoProfile = profile.Content as NotificationDto;
                // Both sides must have the same non-zero number of user settings and the same
                // send-all-log flag, content type and both report levels. Two profiles with no
                // user settings never count as the same.
                if (dtoProfile != null
                    && dto.UserSettings.Count == dtoProfile.UserSettings.Count
                    && dto.UserSettings.Count > 0
                    && dto.SendAllLog == dtoProfile.SendAllLog
                    && dto.ContentType == dtoProfile.ContentType
                    && dto.SummaryReportLevels == dtoProfile.SummaryReportLevels
                    && dto.DetailReprotLevels == dtoProfile.DetailReprotLevels)
                {
                    bool sameUserSettings = true;
                    foreach (var userSetting in dto.UserSettings)
                    {
                        // Each user setting of dto must find a setting in the other profile with
                        // equal trimmed receivers, compared case-sensitively, and the same report
                        // and send type. Matching tests presence, not one-to-one pairs, so [A, A]
                        // against [A, B] also returns true.
                        sameUserSettings = sameUserSettings && dtoProfile.UserSettings.Exists(u => string.Equals(userSetting.Receivers.Trim(), u.Receivers.Trim(), StringComparison.Ordinal) && u.Report == userSetting.Report && u.SendType == userSetting.SendType);
                    }

                    return sameUserSettings;
                }
            }

            return false;
        }

        #endregion

        #region Secure

        /// <summary>
        /// Decrypted database encrypted string
        /// </summary>
        /// <param name="xml">encrypted string</param>
        /// <returns>decrypted string</returns>
        public static string DecryptedKeyFromDB(string xml)
        {
            // Null or empty input is returned unchanged, so an unset password stays unset and
            // GetSmtpClient falls back to default credentials.
            if (!string.IsNullOrEmpty(xml))
            {
                // The stored XML is decrypted to raw bytes by the platform's database encryption,
                // and the bytes are read as UTF-8 text.
                byte[] decryptedBytes = DatabaseEncryptionFactory.CreateDatabaseEncryption().DecryptPasswordXmlToByte(xml);
                string strValue = Encoding.UTF8.GetString(decryptedBytes);
                // The decrypted byte buffer is zeroed after the string is built, so the plain
                // bytes do not stay in that array. The returned string still holds the value.
                CryptoUtil.ZeroBytes(decryptedBytes);
                return strValue;
            }

            return xml;
        }

        /// <summary>
        /// Encrypted database encrypted string
        /// </summary>
        /// <param name="password">string</param>
        /// <returns>encrypted string</returns>
        public static string EncryptedKey(string password)
        {
            // The counterpart of DecryptedKeyFromDB. A password encrypted here as UTF-8 bytes is
            // turned back into the same string there, and null or empty input is returned
            // unchanged.
            if (!string.IsNullOrEmpty(password))
            {
                byte[] decryptedBytes = Encoding.UTF8.GetBytes(password);
                // The result is the XML string form that DecryptedKeyFromDB expects, suitable for
                // storing as NotificationSettingDto.Password.
                return DatabaseEncryptionFactory.CreateDatabaseEncryption().EncryptPasswordDtoToXmlString(decryptedBytes);
            }

            return password;
        }

        #endregion
    }
}
