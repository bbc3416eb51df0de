/*
 * Builds the application's time-zone catalogue and stores it, together with the configured date
 * and time patterns, in static fields of TimeFormatUtil. A hard-coded list of zones is produced
 * first, each with a localized display name, an offset, a daylight flag and a hash code. Each
 * entry whose Id also appears among the host's system time zones is then overwritten in place with
 * the host's offset, hash code, daylight flag and kind. The host's adjustment rules are copied
 * into the contract's own AdjustmentRule and TransitionTime types. InitTimeInfo drives this
 * sequence and logs and swallows any failure, so the TimeFormatUtil fields may be left partly
 * assigned.
 */
using RalmeNo.Common;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.Common.TimeZone;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.ControlPanel.API.I18N;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Reflection;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;

namespace RalmeNo.ControlPanel.API.Service.Utility
{
    /// <summary>
    /// Holds no state besides the shared logger, so every call to its methods rebuilds the
    /// catalogue from scratch rather than reusing an earlier result.
    /// </summary>
    public class TimeInfoInitializer : ITimeInfoInitializer
    {
        /// <summary>
        /// One logger per declaring type, found through reflection at type initialization and
        /// shared by all instances of this class.
        /// </summary>
        private static AveLogger logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The steps run in a fixed order: settings are fetched first, then the catalogue, the
        /// local and UTC zones, and the date and time patterns are assigned. A failure while
        /// fetching settings leaves all five TimeFormatUtil fields at their previous values. A
        /// failure later leaves the fields assigned before it holding their new values.
        /// </summary>
        public void InitTimeInfo()
        {
            try
            {
                logger.Debug("begin init time info.");

                // The settings service is looked up by its full type name through the platform's
                // service manager instead of being passed in. If the resolved object does not
                // implement ISystemOptionService, the cast throws. If the resolver yields null,
                // the cast yields null and the next call throws. Both cases end in the catch
                // below.
                var systemOptionService = (ISystemOptionService)AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.ControlPanel.API.Service.SystemOption.SystemOptionService");
                // Read before any TimeFormatUtil field is touched, so a settings failure cannot
                // leave the zones refreshed but the patterns stale.
                SystemSettingContent sysSetting = systemOptionService.GetSystemSettings();

                // Each call replaces the catalogue with a newly built list; the list object held
                // before is not modified by this assignment.
                TimeFormatUtil.ALLTIMEZONES = GetAllTimeZone();
                // Looks up the catalogue entry by the host's local zone id. For example, a host
                // set to "Tokyo Standard Time" is matched against the entry with that Id.
                TimeFormatUtil.SYSTEMTIMEZONE = TimeFormatUtil.GetTimeZoneById(TimeZoneInfo.Local.Id);
                // The host's UTC id is looked up the same way; the catalogue's "UTC" entry is the
                // one created with DateTimeKind.Utc.
                TimeFormatUtil.UTCTIMEZONE = TimeFormatUtil.GetTimeZoneById(TimeZoneInfo.Utc.Id);
                // The patterns are copied from the settings as they are. A null settings object
                // throws here, after the three zone fields above already hold their new values.
                TimeFormatUtil.DATEPATTERN = sysSetting.DateFormat;
                TimeFormatUtil.TIMEPATTERN = sysSetting.TimeFormat;
            }
            catch (Exception ex)
            {
                // The exception is logged with its message and not rethrown, so the caller carries
                // on whether or not the TimeFormatUtil fields were assigned.
                logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get all AveTimeZone
        /// </summary>
        public List<AveTimeZone> GetAllTimeZone()
        {
            // The result is only ever this hard-coded list. System zones with no matching Id are
            // skipped. Entries with no matching system zone keep their table offset, flag and hash
            // code, and get no adjustment rules from this method.
            List<AveTimeZone> result = GetAllStaticTimeZones();
            // Reused on each iteration to hold the catalogue entry matched for the current system
            // zone.
            AveTimeZone tempSupports;
            //reset all Support DaylightSavingTime
            foreach (TimeZoneInfo item in TimeZoneInfo.GetSystemTimeZones())
            {
                // Ids are compared ordinally and case-insensitively, so a host id differing only
                // in letter case still matches. Exists and Find each scan the hundred-entry list,
                // so each system zone costs up to two linear passes.
                if (result.Exists(t => string.Equals(item.Id, t.Id, StringComparison.OrdinalIgnoreCase)))
                {
                    // Find returns the first entry with this Id, so only that entry is refreshed.
                    tempSupports = result.Find(t => string.Equals(item.Id, t.Id, StringComparison.OrdinalIgnoreCase));
                    // The matched entry is changed in place inside the result list, so the
                    // returned reference needs no storing.
                    Convet2AveTimeZone(item, tempSupports);
                }
            }
            // Refreshing never adds, removes or reorders entries, so the list keeps the count and
            // ascending-offset order of the table.
            return result;
        }

        /// <summary>
        /// Convet TimeZoneInfo to AveTimeZone
        /// </summary>
        private AveTimeZone Convet2AveTimeZone(TimeZoneInfo timeZoneInfo, AveTimeZone timeZone)
        {
            // Offset and hash code come from the host's TimeZoneInfo and replace the table's
            // values, so the catalogue follows the host's time-zone data wherever an Id matches.
            if (null != timeZone)
            {
                timeZone.BaseUtcOffset = timeZoneInfo.BaseUtcOffset;
                // The stored hash code is whatever the host's TimeZoneInfo reports, not the figure
                // written in the table.
                timeZone.HashCode = timeZoneInfo.GetHashCode();

                // Morocco's TimeZoneInfo detects the update of daylight saving time in 2016. From the 26th, it is necessary to update the system to support daylight saving time.
                if (!string.Equals("Morocco Standard Time", timeZone.Id, StringComparison.Ordinal))
                {
                    // For every other zone, the host's daylight flag replaces the table's. The
                    // check compares case-sensitively against the entry's own Id, which the table
                    // spells exactly this way. The Morocco entry therefore keeps false from the
                    // table, while its offset, kind and adjustment rules are still taken from the
                    // host.
                    timeZone.SupportsDaylightSavingTime = timeZoneInfo.SupportsDaylightSavingTime;
                }
            }

            if (String.Equals(timeZoneInfo.Id, TimeZoneInfo.Local.Id, StringComparison.OrdinalIgnoreCase))
            {
                // Marks the entry matching the host's local zone; entries matching neither check
                // keep the Kind they were created with.
                timeZone.Kind = DateTimeKind.Local;
            }

            if (String.Equals(timeZoneInfo.Id, TimeZoneInfo.Utc.Id, StringComparison.OrdinalIgnoreCase))
            {
                // If the host's local zone is itself UTC, both checks match and this later
                // assignment wins, leaving Kind as Utc.
                timeZone.Kind = DateTimeKind.Utc;
            }

            // A new list replaces any earlier rules, so a second initialization does not pile up
            // duplicates. Rules keep the order GetAdjustmentRules yields them in, and a zone with
            // no rules ends with an empty list rather than null.
            timeZone.AdjustmentRules = new List<AdjustmentRule>();
            foreach (TimeZoneInfo.AdjustmentRule item in timeZoneInfo.GetAdjustmentRules())
            {
                // One converted rule is added per host rule, so the counts of the two lists match.
                timeZone.AdjustmentRules.Add(Convert2AdjustmentRule(item));
            }

            // The same instance that was passed in is returned, now refreshed.
            return timeZone;
        }

        /// <summary>
        /// Convert AdjustmentRule
        /// </summary>
        private AdjustmentRule Convert2AdjustmentRule(TimeZoneInfo.AdjustmentRule item)
        {
            // Copies the rule's validity window and the extra offset applied during daylight time,
            // field by field. For example, a DaylightDelta of one hour carries over as 01:00
            // unchanged. Both transitions go through the same converter.
            AdjustmentRule newAdjustment = new AdjustmentRule
            {
                DateEnd = item.DateEnd,
                DateStart = item.DateStart,
                DaylightDelta = item.DaylightDelta,
                DaylightTransitionEnd = Convert2TransitionTime(item.DaylightTransitionEnd),
                DaylightTransitionStart = Convert2TransitionTime(item.DaylightTransitionStart)
            };
            // A new object is built on each call, so the contract rule shares no reference with
            // the host's rule.
            return newAdjustment;
        }

        /// <summary>
        /// convert TransitionTime
        /// </summary>
        private TransitionTime Convert2TransitionTime(TimeZoneInfo.TransitionTime transitionTime)
        {
            // All six fields are copied whatever the rule type. A fixed-date rule is read through
            // Month and Day, and a floating rule through Month, Week and DayOfWeek. Copying them
            // all keeps both readings available, chosen by IsFixedDateRule.
            return new TransitionTime { Day = transitionTime.Day, DayOfWeek = transitionTime.DayOfWeek, IsFixedDateRule = transitionTime.IsFixedDateRule, Month = transitionTime.Month, TimeOfDay = transitionTime.TimeOfDay, Week = transitionTime.Week };
        }

        /// <summary>
        /// Get All TimeZone
        /// </summary>
        public static List<AveTimeZone> GetAllStaticTimeZones()
        {
            // A new list is built on every call, so changes GetAllTimeZone makes to the entries do
            // not carry into a later call. Display names are fetched from I18NEntity under the
            // "ControlPanel.API" group, using the English label as key, at the moment this method
            // runs.
            List<AveTimeZone> ALLTIMEZONES = new List<AveTimeZone>();
            // BaseUtcOffset is given in ticks of 100 ns. Here -432000000000 / 10,000,000 = -43200
            // s = -12 h, matching the "(UTC-12:00)" Zone label. From here on, entries run in
            // ascending offset order, and their offset, flag and hash code stand only until a
            // matching host zone overwrites them.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Dateline Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-12:00) International Date Line West"), Zone = "(UTC-12:00)", BaseUtcOffset = new TimeSpan(-432000000000), SupportsDaylightSavingTime = false, HashCode = -2030645691 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "UTC-11", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-11:00) Coordinated Universal Time-11"), Zone = "(UTC-11:00)", BaseUtcOffset = new TimeSpan(-396000000000), SupportsDaylightSavingTime = false, HashCode = -1086848243 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Samoa Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-11:00) Samoa"), Zone = "(UTC-11:00)", BaseUtcOffset = new TimeSpan(-396000000000), SupportsDaylightSavingTime = true, HashCode = -758128916 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Hawaiian Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-10:00) Hawaii"), Zone = "(UTC-10:00)", BaseUtcOffset = new TimeSpan(-360000000000), SupportsDaylightSavingTime = false, HashCode = -1369885288 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Alaskan Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-09:00) Alaska"), Zone = "(UTC-09:00)", BaseUtcOffset = new TimeSpan(-324000000000), SupportsDaylightSavingTime = true, HashCode = 1929871915 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Pacific Standard Time (Mexico)", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-08:00) Baja California"), Zone = "(UTC-08:00)", BaseUtcOffset = new TimeSpan(-288000000000), SupportsDaylightSavingTime = true, HashCode = 1966587549 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Pacific Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-08:00) Pacific Time (US & Canada)"), Zone = "(UTC-08:00)", BaseUtcOffset = new TimeSpan(-288000000000), SupportsDaylightSavingTime = true, HashCode = -20620119 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "US Mountain Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-07:00) Arizona"), Zone = "(UTC-07:00)", BaseUtcOffset = new TimeSpan(-252000000000), SupportsDaylightSavingTime = false, HashCode = -1011079097 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Mountain Standard Time (Mexico)", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-07:00) Chihuahua, La Paz, Mazatlan"), Zone = "(UTC-07:00)", BaseUtcOffset = new TimeSpan(-252000000000), SupportsDaylightSavingTime = true, HashCode = -1549238612 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Mountain Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-07:00) Mountain Time (US & Canada)"), Zone = "(UTC-07:00)", BaseUtcOffset = new TimeSpan(-252000000000), SupportsDaylightSavingTime = true, HashCode = 867061357 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central America Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-06:00) Central America"), Zone = "(UTC-06:00)", BaseUtcOffset = new TimeSpan(-216000000000), SupportsDaylightSavingTime = false, HashCode = -2030645691 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-06:00) Central Time (US & Canada)"), Zone = "(UTC-06:00)", BaseUtcOffset = new TimeSpan(-216000000000), SupportsDaylightSavingTime = true, HashCode = -1472553907 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central Standard Time (Mexico)", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-06:00) Guadalajara, Mexico City, Monterrey"), Zone = "(UTC-06:00)", BaseUtcOffset = new TimeSpan(-216000000000), SupportsDaylightSavingTime = true, HashCode = -774670651 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Canada Central Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-06:00) Saskatchewan"), Zone = "(UTC-06:00)", BaseUtcOffset = new TimeSpan(-216000000000), SupportsDaylightSavingTime = false, HashCode = 398800922 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "SA Pacific Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-05:00) Bogota, Lima, Quito"), Zone = "(UTC-05:00)", BaseUtcOffset = new TimeSpan(-180000000000), SupportsDaylightSavingTime = false, HashCode = -51503002 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Eastern Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-05:00) Eastern Time (US & Canada)"), Zone = "(UTC-05:00)", BaseUtcOffset = new TimeSpan(-180000000000), SupportsDaylightSavingTime = true, HashCode = 1575136615 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "US Eastern Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-05:00) Indiana (East)"), Zone = "(UTC-05:00)", BaseUtcOffset = new TimeSpan(-180000000000), SupportsDaylightSavingTime = true, HashCode = -1920434229 });
            // A half-hour offset: -162000000000 ticks = -16200 s = -4 h 30 min, which matches the
            // "(UTC-04:30)" label.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Venezuela Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-04:30) Caracas"), Zone = "(UTC-04:30)", BaseUtcOffset = new TimeSpan(-162000000000), SupportsDaylightSavingTime = false, HashCode = -1759550415 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Paraguay Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-04:00) Asuncion"), Zone = "(UTC-04:00)", BaseUtcOffset = new TimeSpan(-144000000000), SupportsDaylightSavingTime = true, HashCode = 781531414 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Atlantic Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-04:00) Atlantic Time (Canada)"), Zone = "(UTC-04:00)", BaseUtcOffset = new TimeSpan(-144000000000), SupportsDaylightSavingTime = true, HashCode = 1688170723 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central Brazilian Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-04:00) Cuiaba"), Zone = "(UTC-04:00)", BaseUtcOffset = new TimeSpan(-144000000000), SupportsDaylightSavingTime = true, HashCode = 780897488 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "SA Western Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-04:00) Georgetown, La Paz, Manaus, San Juan"), Zone = "(UTC-04:00)", BaseUtcOffset = new TimeSpan(-144000000000), SupportsDaylightSavingTime = false, HashCode = 277435212 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Pacific SA Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-04:00) Santiago"), Zone = "(UTC-04:00)", BaseUtcOffset = new TimeSpan(-144000000000), SupportsDaylightSavingTime = true, HashCode = 672784620 });
            // -126000000000 ticks = -12600 s = -3 h 30 min, in line with "(UTC-03:30)".
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Newfoundland Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-03:30) Newfoundland"), Zone = "(UTC-03:30)", BaseUtcOffset = new TimeSpan(-126000000000), SupportsDaylightSavingTime = true, HashCode = -1290608544 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "E. South America Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-03:00) Brasilia"), Zone = "(UTC-03:00)", BaseUtcOffset = new TimeSpan(-108000000000), SupportsDaylightSavingTime = true, HashCode = 1061339055 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Argentina Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-03:00) Buenos Aires"), Zone = "(UTC-03:00)", BaseUtcOffset = new TimeSpan(-108000000000), SupportsDaylightSavingTime = true, HashCode = 1409949984 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "SA Eastern Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-03:00) Cayenne, Fortaleza"), Zone = "(UTC-03:00)", BaseUtcOffset = new TimeSpan(-108000000000), SupportsDaylightSavingTime = false, HashCode = 849007863 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Greenland Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-03:00) Greenland"), Zone = "(UTC-03:00)", BaseUtcOffset = new TimeSpan(-108000000000), SupportsDaylightSavingTime = true, HashCode = -1010907336 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Montevideo Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-03:00) Montevideo"), Zone = "(UTC-03:00)", BaseUtcOffset = new TimeSpan(-108000000000), SupportsDaylightSavingTime = true, HashCode = -91072651 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "UTC-02", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-02:00) Coordinated Universal Time-02"), Zone = "(UTC-02:00)", BaseUtcOffset = new TimeSpan(-72000000000), SupportsDaylightSavingTime = false, HashCode = -1087044852 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Mid-Atlantic Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-02:00) Mid-Atlantic"), Zone = "(UTC-02:00)", BaseUtcOffset = new TimeSpan(-72000000000), SupportsDaylightSavingTime = true, HashCode = 1857440091 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Azores Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-01:00) Azores"), Zone = "(UTC-01:00)", BaseUtcOffset = new TimeSpan(-36000000000), SupportsDaylightSavingTime = true, HashCode = 1289301972 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Cape Verde Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC-01:00) Cape Verde Is."), Zone = "(UTC-01:00)", BaseUtcOffset = new TimeSpan(-36000000000), SupportsDaylightSavingTime = false, HashCode = 524845130 });
            // This entry's daylight flag of false is never overwritten by the host's flag, because
            // of the Morocco exception in Convet2AveTimeZone. Its offset, hash code, kind and
            // rules are still refreshed from a matching host zone.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Morocco Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC) Casablanca"), Zone = "(UTC)", BaseUtcOffset = new TimeSpan(0), SupportsDaylightSavingTime = false, HashCode = -985979243 });
            // The only entry created with an explicit Kind. The others keep the property's default
            // until the refresh marks the host's local or UTC zone. An offset of TimeSpan(0) means
            // zero difference from UTC.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "UTC", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC) Coordinated Universal Time"), Zone = "(UTC)", BaseUtcOffset = new TimeSpan(0), SupportsDaylightSavingTime = false, HashCode = -884914970, Kind = DateTimeKind.Utc });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "GMT Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC) Dublin, Edinburgh, Lisbon, London"), Zone = "(UTC)", BaseUtcOffset = new TimeSpan(0), SupportsDaylightSavingTime = true, HashCode = 1243702734 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Greenwich Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC) Monrovia, Reykjavik"), Zone = "(UTC)", BaseUtcOffset = new TimeSpan(0), SupportsDaylightSavingTime = false, HashCode = -2134877238 });
            // Positive offsets begin here: 36000000000 ticks = 3600 s = +1 h.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "W. Europe Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna"), Zone = "(UTC+01:00)", BaseUtcOffset = new TimeSpan(36000000000), SupportsDaylightSavingTime = true, HashCode = 417657061 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central Europe Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+01:00) Belgrade, Bratislava, Budapest, Ljubljana, Prague"), Zone = "(UTC+01:00)", BaseUtcOffset = new TimeSpan(36000000000), SupportsDaylightSavingTime = true, HashCode = -1072506847 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Romance Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+01:00) Brussels, Copenhagen, Madrid, Paris"), Zone = "(UTC+01:00)", BaseUtcOffset = new TimeSpan(36000000000), SupportsDaylightSavingTime = true, HashCode = 1951788994 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central European Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+01:00) Sarajevo, Skopje, Warsaw, Zagreb"), Zone = "(UTC+01:00)", BaseUtcOffset = new TimeSpan(36000000000), SupportsDaylightSavingTime = true, HashCode = 587654972 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "W. Central Africa Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+01:00) West Central Africa"), Zone = "(UTC+01:00)", BaseUtcOffset = new TimeSpan(36000000000), SupportsDaylightSavingTime = false, HashCode = 1596262695 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Namibia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+01:00) Windhoek"), Zone = "(UTC+01:00)", BaseUtcOffset = new TimeSpan(36000000000), SupportsDaylightSavingTime = true, HashCode = 390533655 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Jordan Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Amman"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = 1796499939 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "GTB Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Athens, Bucharest"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = 1141185203 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Middle East Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Beirut"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = -152181505 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Egypt Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Cairo"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = 137358981 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Syria Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Damascus"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = 187161848 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "South Africa Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Harare, Pretoria"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = false, HashCode = -1896308101 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "FLE Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = -1437804775 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Turkey Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Istanbul"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = -1339675810 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Israel Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Jerusalem"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = 203046616 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "E. Europe Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+02:00) Minsk"), Zone = "(UTC+02:00)", BaseUtcOffset = new TimeSpan(72000000000), SupportsDaylightSavingTime = true, HashCode = 567328507 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Arabic Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+03:00) Baghdad"), Zone = "(UTC+03:00)", BaseUtcOffset = new TimeSpan(108000000000), SupportsDaylightSavingTime = true, HashCode = 2030831431 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Kaliningrad Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+03:00) Kaliningrad"), Zone = "(UTC+03:00)", BaseUtcOffset = new TimeSpan(108000000000), SupportsDaylightSavingTime = true, HashCode = 2046974450 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Arab Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+03:00) Kuwait, Riyadh"), Zone = "(UTC+03:00)", BaseUtcOffset = new TimeSpan(108000000000), SupportsDaylightSavingTime = false, HashCode = -2011598098 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "E. Africa Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+03:00) Nairobi"), Zone = "(UTC+03:00)", BaseUtcOffset = new TimeSpan(108000000000), SupportsDaylightSavingTime = false, HashCode = -72981115 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Iran Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+03:30) Tehran"), Zone = "(UTC+03:30)", BaseUtcOffset = new TimeSpan(126000000000), SupportsDaylightSavingTime = true, HashCode = 2018412928 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Arabian Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+04:00) Abu Dhabi, Muscat"), Zone = "(UTC+04:00)", BaseUtcOffset = new TimeSpan(144000000000), SupportsDaylightSavingTime = false, HashCode = 271408839 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Azerbaijan Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+04:00) Baku"), Zone = "(UTC+04:00)", BaseUtcOffset = new TimeSpan(144000000000), SupportsDaylightSavingTime = true, HashCode = 457374418 });
            // The table gives +4 h here (144000000000 ticks = 14400 s). When the host has a zone
            // with this Id, the host's offset replaces it, so the label in Zone and the refreshed
            // offset may differ.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Russian Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+04:00) Moscow, St. Petersburg, Volgograd"), Zone = "(UTC+04:00)", BaseUtcOffset = new TimeSpan(144000000000), SupportsDaylightSavingTime = true, HashCode = -581402749 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Mauritius Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+04:00) Port Louis"), Zone = "(UTC+04:00)", BaseUtcOffset = new TimeSpan(144000000000), SupportsDaylightSavingTime = true, HashCode = -1818159890 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Georgian Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+04:00) Tbilisi"), Zone = "(UTC+04:00)", BaseUtcOffset = new TimeSpan(144000000000), SupportsDaylightSavingTime = false, HashCode = 1022731794 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Caucasus Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+04:00) Yerevan"), Zone = "(UTC+04:00)", BaseUtcOffset = new TimeSpan(144000000000), SupportsDaylightSavingTime = true, HashCode = 1602929463 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Afghanistan Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+04:30) Kabul"), Zone = "(UTC+04:30)", BaseUtcOffset = new TimeSpan(162000000000), SupportsDaylightSavingTime = false, HashCode = 858250651 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Pakistan Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+05:00) Islamabad, Karachi"), Zone = "(UTC+05:00)", BaseUtcOffset = new TimeSpan(180000000000), SupportsDaylightSavingTime = true, HashCode = -1714669205 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "West Asia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+05:00) Tashkent"), Zone = "(UTC+05:00)", BaseUtcOffset = new TimeSpan(180000000000), SupportsDaylightSavingTime = false, HashCode = 153346398 });
            // 198000000000 ticks = 19800 s = 5 h 30 min.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "India Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+05:30) Chennai, Kolkata, Mumbai, New Delhi"), Zone = "(UTC+05:30)", BaseUtcOffset = new TimeSpan(198000000000), SupportsDaylightSavingTime = false, HashCode = -270438407 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Sri Lanka Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+05:30) Sri Jayawardenepura"), Zone = "(UTC+05:30)", BaseUtcOffset = new TimeSpan(198000000000), SupportsDaylightSavingTime = false, HashCode = -2049351688 });
            // 207000000000 ticks = 20700 s = 5 h 45 min, the only quarter-hour offset in the
            // table.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Nepal Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+05:45) Kathmandu"), Zone = "(UTC+05:45)", BaseUtcOffset = new TimeSpan(207000000000), SupportsDaylightSavingTime = false, HashCode = 296234527 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central Asia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+06:00) Astana"), Zone = "(UTC+06:00)", BaseUtcOffset = new TimeSpan(216000000000), SupportsDaylightSavingTime = false, HashCode = 199744320 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Bangladesh Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+06:00) Dhaka"), Zone = "(UTC+06:00)", BaseUtcOffset = new TimeSpan(216000000000), SupportsDaylightSavingTime = true, HashCode = -862257735 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Ekaterinburg Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+06:00) Ekaterinburg"), Zone = "(UTC+06:00)", BaseUtcOffset = new TimeSpan(216000000000), SupportsDaylightSavingTime = true, HashCode = -74019787 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Myanmar Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+06:30) Yangon (Rangoon)"), Zone = "(UTC+06:30)", BaseUtcOffset = new TimeSpan(234000000000), SupportsDaylightSavingTime = false, HashCode = -851594192 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "SE Asia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+07:00) Bangkok, Hanoi, Jakarta"), Zone = "(UTC+07:00)", BaseUtcOffset = new TimeSpan(252000000000), SupportsDaylightSavingTime = false, HashCode = 1782768786 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "N. Central Asia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+07:00) Novosibirsk"), Zone = "(UTC+07:00)", BaseUtcOffset = new TimeSpan(252000000000), SupportsDaylightSavingTime = true, HashCode = -1887523373 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "China Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+08:00) Beijing, Chongqing, Hong Kong, Urumqi"), Zone = "(UTC+08:00)", BaseUtcOffset = new TimeSpan(288000000000), SupportsDaylightSavingTime = false, HashCode = 779965156 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "North Asia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+08:00) Krasnoyarsk"), Zone = "(UTC+08:00)", BaseUtcOffset = new TimeSpan(288000000000), SupportsDaylightSavingTime = true, HashCode = 1141291926 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Singapore Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+08:00) Kuala Lumpur, Singapore"), Zone = "(UTC+08:00)", BaseUtcOffset = new TimeSpan(288000000000), SupportsDaylightSavingTime = false, HashCode = -981867726 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "W. Australia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+08:00) Perth"), Zone = "(UTC+08:00)", BaseUtcOffset = new TimeSpan(288000000000), SupportsDaylightSavingTime = true, HashCode = -963623640 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Taipei Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+08:00) Taipei"), Zone = "(UTC+08:00)", BaseUtcOffset = new TimeSpan(288000000000), SupportsDaylightSavingTime = false, HashCode = -1152086148 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Ulaanbaatar Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+08:00) Ulaanbaatar"), Zone = "(UTC+08:00)", BaseUtcOffset = new TimeSpan(288000000000), SupportsDaylightSavingTime = false, HashCode = -578634598 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "North Asia East Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+09:00) Irkutsk"), Zone = "(UTC+09:00)", BaseUtcOffset = new TimeSpan(324000000000), SupportsDaylightSavingTime = true, HashCode = -1853844139 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Tokyo Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+09:00) Osaka, Sapporo, Tokyo"), Zone = "(UTC+09:00)", BaseUtcOffset = new TimeSpan(324000000000), SupportsDaylightSavingTime = false, HashCode = 2058205788 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Korea Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+09:00) Seoul"), Zone = "(UTC+09:00)", BaseUtcOffset = new TimeSpan(324000000000), SupportsDaylightSavingTime = false, HashCode = 1859384373 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Cen. Australia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+09:30) Adelaide"), Zone = "(UTC+09:30)", BaseUtcOffset = new TimeSpan(342000000000), SupportsDaylightSavingTime = true, HashCode = -409381159 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "AUS Central Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+09:30) Darwin"), Zone = "(UTC+09:30)", BaseUtcOffset = new TimeSpan(342000000000), SupportsDaylightSavingTime = false, HashCode = -1265531735 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "E. Australia Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+10:00) Brisbane"), Zone = "(UTC+10:00)", BaseUtcOffset = new TimeSpan(360000000000), SupportsDaylightSavingTime = false, HashCode = -873538331 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "AUS Eastern Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+10:00) Canberra, Melbourne, Sydney"), Zone = "(UTC+10:00)", BaseUtcOffset = new TimeSpan(360000000000), SupportsDaylightSavingTime = true, HashCode = 13992051 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "West Pacific Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+10:00) Guam, Port Moresby"), Zone = "(UTC+10:00)", BaseUtcOffset = new TimeSpan(360000000000), SupportsDaylightSavingTime = false, HashCode = 1703400787 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Tasmania Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+10:00) Hobart"), Zone = "(UTC+10:00)", BaseUtcOffset = new TimeSpan(360000000000), SupportsDaylightSavingTime = true, HashCode = 556097360 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Yakutsk Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+10:00) Yakutsk"), Zone = "(UTC+10:00)", BaseUtcOffset = new TimeSpan(360000000000), SupportsDaylightSavingTime = true, HashCode = -846996468 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Central Pacific Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+11:00) Solomon Is., New Caledonia"), Zone = "(UTC+11:00)", BaseUtcOffset = new TimeSpan(396000000000), SupportsDaylightSavingTime = false, HashCode = -1503639322 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Vladivostok Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+11:00) Vladivostok"), Zone = "(UTC+11:00)", BaseUtcOffset = new TimeSpan(396000000000), SupportsDaylightSavingTime = true, HashCode = -1534558847 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "New Zealand Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+12:00) Auckland, Wellington"), Zone = "(UTC+12:00)", BaseUtcOffset = new TimeSpan(432000000000), SupportsDaylightSavingTime = true, HashCode = 2053458808 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "UTC+12", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+12:00) Coordinated Universal Time+12"), Zone = "(UTC+12:00)", BaseUtcOffset = new TimeSpan(432000000000), SupportsDaylightSavingTime = false, HashCode = -704707827 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Fiji Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+12:00) Fiji"), Zone = "(UTC+12:00)", BaseUtcOffset = new TimeSpan(432000000000), SupportsDaylightSavingTime = true, HashCode = -1078326823 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Magadan Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+12:00) Magadan"), Zone = "(UTC+12:00)", BaseUtcOffset = new TimeSpan(432000000000), SupportsDaylightSavingTime = true, HashCode = -1553516668 });
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Kamchatka Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+12:00) Petropavlovsk-Kamchatka - Old"), Zone = "(UTC+12:00)", BaseUtcOffset = new TimeSpan(432000000000), SupportsDaylightSavingTime = true, HashCode = -1759089867 });
            // The last and largest offset: 468000000000 ticks = 46800 s = +13 h.
            ALLTIMEZONES.Add(new AveTimeZone { Id = "Tonga Standard Time", DisplayName = I18NEntity.Get("ControlPanel.API", "(UTC+13:00) Nuku'alofa"), Zone = "(UTC+13:00)", BaseUtcOffset = new TimeSpan(468000000000), SupportsDaylightSavingTime = false, HashCode = 1773130869 });
            // Ownership passes to the caller; GetAllTimeZone refreshes the entries of this very
            // list in place.
            return ALLTIMEZONES;
        }
    }
}
