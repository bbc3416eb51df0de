/*
 * Exercises the notification services end to end against a real SMTP listener. Each test gets a
 * service client from TestHost, seeds TestHost.Records, calls the service, then checks what the
 * mail server printed or what was stored. MailServer runs a Python aiosmtpd process and collects
 * its standard output. Messages waits until enough complete messages have been printed, and the
 * asserts then parse headers, bodies and attachments out of that text. The Profile, Setting and
 * Message helpers build the shared fixtures, and NotificationUtilTests reuses Profile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ionic.Zip;
using RalmeNo.Common;
using RalmeNo.ControlPanel.API.Service.Notification;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Notification;
using RalmeNo.GCommon.Contract.Server.Common.Notification.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;
using RalmeNo.GCommon.Utility.Cryptography;
using Xunit;

namespace ControlPanel.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void SaveNotificationSettingSavesAfterTheTestMailArrivesAndKeepsTheMaskedPassword()
        {
            using (var server = new MailServer())
            {
                var service = TestHost.Client<INotificationService>("NotificationService");
                NotificationSettingDto setting = Setting(server.Port);
                // The service receives the password wrapped for transport, unlike the database
                // form that Setting supplies. The asserts below show it is stored in the database
                // form, which DecryptedKeyFromDB turns back into the plain text.
                setting.Password = CspCommunicationWrapper.WrapKey(Encoding.UTF8.GetBytes("secret"));

                // The save sends a test mail through the setting's own server, so exactly one
                // message must reach MailServer.
                Assert.Equal(NotificationSettingResult.Success, service.SaveNotificationSetting(setting, false));
                string mail = server.Messages(1).Single();
                Assert.Contains("To: cp@x.org", mail);
                Assert.Contains("This is an e-mail message sent automatically by RalmeNo DocAve 6 while testing the settings.", mail);
                string stored = TestHost.Records.All<NotificationSettingDto>().Single().Password;
                Assert.Equal("secret", NotificationUtil.DecryptedKeyFromDB(stored));

                // Reading returns a fixed placeholder instead of the stored password.
                NotificationSettingDto read = service.GetNotificationSetting();
                Assert.Equal("A!v@E#$p", read.Password);
                // Saving the placeholder back sends another test mail but leaves the stored
                // password unchanged, so a read setting can be saved again without knowing the
                // password.
                Assert.Equal(NotificationSettingResult.Success, service.SaveNotificationSetting(read, false));
                // Messages counts everything printed since the server started, so the second test
                // mail brings the total to two.
                Assert.Equal(2, server.Messages(2).Count);
                Assert.Equal(stored, TestHost.Records.All<NotificationSettingDto>().Single().Password);
            }
        }

        [Fact]
        public void SaveNotificationSettingAnswersFailedWhenTheServerIsDownAndInvalidParameterWithoutServer()
        {
            var service = TestHost.Client<INotificationService>("NotificationService");
            // FreePort gives a port nothing listens on, so the test mail cannot be delivered and
            // the save answers Failed.
            NotificationSettingDto setting = Setting(TestHost.FreePort());
            setting.Password = CspCommunicationWrapper.WrapKey(Encoding.UTF8.GetBytes("secret"));

            Assert.Equal(NotificationSettingResult.Failed, service.SaveNotificationSetting(setting, false));
            setting.OutgoingMailServer = null;
            // A setting without a server is refused as invalid. Neither call stores a setting.
            Assert.Equal(NotificationSettingResult.InvalidParameter, service.SaveNotificationSetting(setting, false));
            Assert.Empty(TestHost.Records.All<NotificationSettingDto>());
        }

        [Fact]
        public void NotificationProfilesAreCreatedListedByTypeUpdatedAndDeleted()
        {
            var service = TestHost.Client<INotificationService>("NotificationService");
            service.CreateNotificationMessage(Profile("global", ProfileType.Global, true));
            // CreateNotificationMessage returns the whole profile list after the insert, in
            // creation order, so all[0] is the global profile.
            List<ProfileDto> all = service.CreateNotificationMessage(Profile("service", ProfileType.Service, false));
            ProfileDto renamed = service.GetNotificationMessageByProfileId(all[0].Id);
            renamed.Name = "renamed";
            service.UpdateNotificationProfiles(new List<ProfileDto> { renamed });
            // Adding another default global profile clears the default flag of the earlier one, as
            // the name and IsDefault pairs below show.
            service.UpdateNotificationMessage(Profile("other", ProfileType.Global, true));

            Assert.Equal(new[] { "global", "service" }, all.Select(p => p.Name));
            Assert.Equal("sum@x.org", ((NotificationDto)service.GetNotificationMessage(all[1].Id).Content).UserSettings[0].Receivers);
            Assert.Equal(new[] { "renamed False", "other True" }, service.GetAllGlobalNotificationMessages().Select(p => p.Name + " " + p.IsDefault));
            List<string> globalIds = service.GetAllGlobalNotificationMessages().Select(p => p.Id).ToList();
            // Deleting both global profiles returns the profiles that remain.
            Assert.Equal(new[] { "service" }, service.DeleteNotificationMessage(globalIds).Select(p => p.Name));
        }

        [Fact]
        public void JobNotificationIsMailedToSummaryDetailAndLogReceiversByTheReportLevels()
        {
            using (var server = new MailServer())
            {
                var sender = TestHost.Client<INotificationSender>("NotificationSender");
                TestHost.Records.Add(Setting(server.Port));
                // The job is Completed. The DetailFailureOnly level skips that state, while
                // DetailSuccessOnly and the summary level accept it, and this decides the mail
                // counts below.
                TestHost.Records.Add(new BaseJobDto { Id = "J1", Type = "Backup", State = (int)JobState.Completed, Category = (int)PlanCategory.GranularBackup });
                TestHost.Records.Add(new ServiceDto { Id = "control", Type = ServiceType.ControlService, Status = ServiceActive.Active });

                // Only the summary receiver qualifies here, so one mail is sent. Waiting for it
                // keeps the later counts unambiguous.
                sender.SendNotification(Message("first", ReportLevel.DetailFailureOnly));
                server.Messages(1);
                // Both the summary and the detail receiver get a mail this time, bringing the
                // total to three.
                sender.SendNotification(Message("second", ReportLevel.DetailSuccessOnly));
                server.Messages(3);
                // With both report levels None and SendAllLog set, one mail goes to all receivers
                // with the zipped logs attached, for a total of four.
                NotificationMessage logs = Message("logs", ReportLevel.None);
                logs.Notification.SummaryReportLevels = ReportLevel.None;
                logs.Notification.SendAllLog = SendLog.Yes;
                sender.SendNotification(logs);
                List<string> mails = server.Messages(4);

                Assert.Equal(4, mails.Count);
                // The capture takes the base64 body that follows the blank line after the
                // attachment's filename header, still split across lines.
                Match logMail = Regex.Match(mails.Single(m => m.Contains("Subject: logs")), "(?s)To: sum@x.org, det@x.org.*filename=LogManager-AllLog\\d+.zip.*?\n\n([A-Za-z0-9+/\n]+)");
                string zip = logMail.Groups[1].Value.Replace("\n", "");
                // Base64 input must have a length that is a multiple of four, so '=' fills the
                // gap; for example, 10 characters become (10 + 3) / 4 * 4 = 12. Opening the zip
                // proves the attachment is a readable archive.
                using (ZipFile attachment = ZipFile.Read(new MemoryStream(Convert.FromBase64String(zip.PadRight((zip.Length + 3) / 4 * 4, '=')))))
                {
                    Assert.NotNull(attachment["JobLogs/jobLogs.zip"]);
                }
                Assert.Equal(2, mails.Count(m => m.Contains("To: sum@x.org\n") && !m.Contains("filename=")));
                string detail = mails.Single(m => m.Contains("To: det@x.org"));
                // The detail mail names the module derived from the job's category, renders
                // JobDetailMap as a table row and attaches report.zip.
                Assert.Matches("(?s)Subject: second.*<p>Module: Granular Backup</p>.*<tr><td>Job ID</td><td>J1</td></tr>.*filename=report.zip", detail);
            }
        }

        [Fact]
        public void EmailSenderMailsByTheSavedSettingAndByNotificationProfile()
        {
            using (var server = new MailServer())
            {
                var emailSender = TestHost.Client<IEmailSender>("EmailSender");
                TestHost.Records.Add(Setting(server.Port));
                // The job is in the Exception state, which the DetailFailureOnly level set below
                // accepts. Its VMBackup category shows as the Vault module.
                TestHost.Records.Add(new BaseJobDto { Id = "J2", State = (int)JobState.Exception, Category = (int)PlanCategory.VMBackup });
                ProfileDto profile = Profile("P", ProfileType.Global, false);
                profile.Id = "P1";
                var notification = (NotificationDto)profile.Content;
                notification.UserSettings.Add(new UserSetting { Receivers = "det@x.org", Report = ReportRecipient.Detail });
                notification.DetailReprotLevels = ReportLevel.DetailFailureOnly;
                TestHost.Records.Add(profile);

                // For a plain mail, the receivers string is split on ';' and sent as one
                // comma-separated To header. DetailMap becomes table rows.
                emailSender.SendEmail(new EmailMessageDto { Subject = "Hello", Title = "Greeting", Receivers = "a@x.org; b@x.org", DetailMap = new Dictionary<string, object> { { "Size", "3 GB" } } });
                // This mail takes its receivers and levels from profile P1 and its job data from
                // J2. The summary and detail receivers get separate mails, and only the detail
                // mail carries the attachment.
                emailSender.SendNotification(new EmailMessageDto { Subject = "Job", Title = "Job report", JobId = "J2", NotificationProfileId = "P1", EmailTemplate = EmailTemplate.Summary, AttachmentName = "J2.zip" });
                List<string> mails = server.Messages(3);

                // The first printed message is expected to be the plain mail.
                Assert.Matches("(?s)To: a@x.org, b@x.org.*<h3>Greeting</h3>.*<tr><td>Size</td><td>3 GB</td></tr>", mails[0]);
                Assert.Matches("(?s)To: sum@x.org.*<h3>Job report</h3>.*<p>Module: Vault</p>", mails.Single(m => m.Contains("To: sum@x.org")));
                Assert.Matches("(?s)To: det@x.org.*filename=J2.zip", mails.Single(m => m.Contains("To: det@x.org")));
            }
        }

        [Fact]
        public void NotificationComponentBrandsTextWithTheProductName()
        {
            var component = TestHost.Client<INotificationComponent>("NotificationComponent");

            // The component puts the configured product name and version in front of subjects and
            // titles, and into {0} of format strings. WithProductType switches the product only
            // while its action runs.
            Assert.Equal("DocAve 6 Job Report", component.GetSubject("Job Report"));
            Assert.Equal("DocAve 6 Title", component.GetTitle("Title"));
            Assert.Equal("Sent by DocAve 6.", component.GetFormatString("Sent by {0}."));
            TestHost.WithProductType(ProductType.SMSP, () => Assert.Equal("SMSP 7 Job Report", component.GetSubject("Job Report")));
        }

        /// <summary>
        /// Builds a profile with one summary receiver at the SummarySuccessAndFailure level. The
        /// receivers parameter lets the GetSameProfile tests vary the address, either padded with
        /// spaces or different.
        /// </summary>
        internal static ProfileDto Profile(string name, ProfileType type, bool isDefault, string receivers = "sum@x.org")
        {
            var users = new List<UserSetting> { new UserSetting { Receivers = receivers, Report = ReportRecipient.Sum } };
            var content = new NotificationDto { UserSettings = users, SummaryReportLevels = ReportLevel.SummarySuccessAndFailure };
            return new ProfileDto { Name = name, Type = type, IsDefault = isDefault, Content = content };
        }

        // Mono's SmtpClient has no default credentials: a usable setting names a user (the server needs no AUTH)
        private static NotificationSettingDto Setting(int port)
        {
            // The password is kept in the database-encrypted form, as a saved setting holds it.
            string password = NotificationUtil.EncryptedKey("secret");
            return new NotificationSettingDto { Sender = "cp@x.org", OutgoingMailServer = "127.0.0.1", Port = port, UserName = "cp", Password = password, Useable = true };
        }

        private static NotificationMessage Message(string subject, ReportLevel detailLevel)
        {
            NotificationDto notification = Profile(null, ProfileType.Global, false).Content as NotificationDto;
            notification.UserSettings.Add(new UserSetting { Receivers = "det@x.org", Report = ReportRecipient.Detail });
            notification.DetailReprotLevels = detailLevel;
            var details = new Dictionary<string, string> { { "Job ID", "J1" } };
            return new NotificationMessage { JobId = "J1", Subject = subject, Title = "Backup report", AttachmentName = "report.zip", JobDetailMap = details, Notification = notification };
        }


        // Debian's aiosmtpd on a free port of 127.0.0.1: its default handler prints each message it receives
        private sealed class MailServer : IDisposable
        {
            private readonly Process process;
            /// <summary>
            /// Collects every line the server prints. It is locked because output events arrive on
            /// another thread while Messages reads it.
            /// </summary>
            private readonly StringBuilder output = new StringBuilder();

            public MailServer()
            {
                Port = TestHost.FreePort();
                // -u turns off Python's output buffering, so each printed line reaches
                // OutputDataReceived promptly. -l sets the listen address.
                process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + Port) { UseShellExecute = false, RedirectStandardOutput = true });
                process.OutputDataReceived += (sender, e) => { lock (output) { output.AppendLine(e.Data); } };
                // Asynchronous reading starts only after the handler is attached, so no line is
                // missed.
                process.BeginOutputReadLine();
                // Waits until a TCP connection succeeds, so no test sends before the server
                // listens. After a minute it gives up without an error.
                Poll(() => { try { new TcpClient("127.0.0.1", Port).Close(); return true; } catch (SocketException) { return false; } });
            }

            public int Port { get; private set; }

            // the messages received (quoted-printable soft breaks joined) once count of them arrived, or after a minute
            public List<string> Messages(int count)
            {
                List<string> messages = null;
                Poll(() =>
                {
                    lock (output)
                    {
                        // Removes quoted-printable soft line breaks and decodes =3D so asserts can
                        // match long lines and attributes. Splitting on the end marker leaves a
                        // trailing piece that is not a finished message, and that piece is
                        // dropped; for example, two finished messages give three pieces, of which
                        // two are kept.
                        string[] parts = Regex.Replace(output.ToString(), "=\r?\n", "").Replace("=3D", "=").Split(new[] { "END MESSAGE" }, StringSplitOptions.None);
                        messages = parts.Take(parts.Length - 1).ToList();
                    }
                    // Stops once at least count messages are complete. On timeout the caller gets
                    // whatever arrived, and its asserts fail instead.
                    return messages.Count >= count;
                });
                return messages;
            }

            public void Dispose()
            {
                // Ends the server process when the test's using block closes.
                process.Kill();
                process.Dispose();
            }

            private static void Poll(Func<bool> done)
            {
                // done is checked before the deadline, so a condition that is already met returns
                // without sleeping. The loop ends after one minute without throwing.
                for (DateTime end = DateTime.Now.AddMinutes(1); !done() && DateTime.Now < end;)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
