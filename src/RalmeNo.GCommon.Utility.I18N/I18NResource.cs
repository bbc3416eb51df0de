/*
 * Holds I18NMessageDto entries by string key, starting from an empty dictionary.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Utility.I18N
{
    public class I18NResource
    {
        public I18NResource()
        {
            I18NMessageDic = new Dictionary<string, I18NMessageDto>();
        }

        public Dictionary<string, I18NMessageDto> I18NMessageDic { get; set; }
    }
}
