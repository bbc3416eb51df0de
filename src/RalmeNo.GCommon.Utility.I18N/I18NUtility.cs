/*
 * Keeps one process-wide table of message translations keyed by English text, all under a lock on
 * loadedFiles. LoadResourceManager rebuilds the table from a module's records and the base
 * translation file. Each lookup first re-reads the current culture's file when its write time has
 * changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using RalmeNo.Common.Util;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;

namespace RalmeNo.GCommon.Utility.I18N
{
    public class I18NUtility
    {
        private const string BaseCulture = "";

        /// <summary>
        /// Holds the UTC write time of each culture's file when it was last read.
        /// </summary>
        private static readonly Dictionary<string, DateTime> loadedFiles = new Dictionary<string, DateTime>();

        /// <summary>
        /// Shared by all threads, not per thread.
        /// </summary>
        public static string curCulture;

        public static I18NResource ResourceMgr { get; set; }

        public static void LoadResourceManager(ISystemOptionService systemOptionService, string module, Assembly assembly)
        {
            // A null service or null result loads no module messages.
            List<I18NMessageDto> messageDtos = systemOptionService == null ? null : systemOptionService.GetAllI18NMessageDtoByModule(module);
            lock (loadedFiles)
            {
                ResourceMgr = new I18NResource();
                loadedFiles.Clear();
                foreach (I18NMessageDto messageDto in messageDtos ?? new List<I18NMessageDto>())
                {
                    ResourceMgr.I18NMessageDic[messageDto.Key] = messageDto;
                }
                GetResourceByCulture(BaseCulture);
            }
        }

        public static I18NResource GetResourceByCulture(string culture)
        {
            // Culture "fr-FR" gives ControlLanguageTranslation.fr-FR.config; a null or empty
            // culture gives the name without a culture part.
            string file = Path.Combine(WebUtil.GetInstallPath(), "Config", "LanguageTranslationConfig", "ControlLanguageTranslation" + (string.IsNullOrEmpty(culture) ? "" : "." + culture) + ".config");
            lock (loadedFiles)
            {
                DateTime loaded;
                if (ResourceMgr == null || culture == null || !File.Exists(file) || (loadedFiles.TryGetValue(culture, out loaded) && loaded == File.GetLastWriteTimeUtc(file)))
                {
                    return ResourceMgr;
                }
                // Stored before reading, so a file whose read throws is not retried until its
                // write time changes.
                loadedFiles[culture] = File.GetLastWriteTimeUtc(file);
                using (ResXResourceReader reader = new ResXResourceReader(file))
                {
                    foreach (DictionaryEntry entry in reader)
                    {
                        // A value that is not a string is stored as null.
                        GetMessageDto((string)entry.Key).SetI18NMessage(culture, entry.Value as string);
                    }
                }
                return ResourceMgr;
            }
        }

        public static string BaseGet(string module, string english)
        {
            // Read once so the refresh and the lookup use one culture even if curCulture changes
            // meanwhile.
            string culture = curCulture;
            lock (loadedFiles)
            {
                GetResourceByCulture(culture);
                I18NMessageDto messageDto = GetMessageDto(english);
                // When the culture's text is null, it falls back to the base culture's text, then
                // to the English text. ResourceMgr must be set first, or GetMessageDto throws.
                return messageDto.GetI18NMessage(culture) ?? messageDto.GetI18NMessage(BaseCulture) ?? english;
            }
        }

        public static string BaseGet(string module, string english, params object[] args)
        {
            return string.Format(BaseGet(module, english), args);
        }

        private static I18NMessageDto GetMessageDto(string key)
        {
            I18NMessageDto messageDto;
            if (!ResourceMgr.I18NMessageDic.TryGetValue(key, out messageDto))
            {
                messageDto = new I18NMessageDto { Key = key };
                ResourceMgr.I18NMessageDic[key] = messageDto;
            }
            return messageDto;
        }
    }
}
