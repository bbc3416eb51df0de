/*
 * Describes one language by culture and display name, with its I18N messages and I18NMode; used
 * for both the adjust and display language settings.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Utility.I18N;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    public class LanguageDto
    {
        public string Culture { get; set; }
        public string LanguageName { get; set; }
        public List<I18NMessageDto> MessageDtos { get; set; }
        public I18NMode I18NMode { get; set; }
    }
}
