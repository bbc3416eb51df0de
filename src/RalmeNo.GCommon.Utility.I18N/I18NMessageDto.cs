/*
 * Holds one key's message text per culture name, in a dictionary the constructor creates. Lookups
 * return null for a null culture, a missing map or an unknown culture.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Utility.I18N
{
    public class I18NMessageDto
    {
        public I18NMessageDto()
        {
            Messages = new Dictionary<string, string>();
        }

        public string Key { get; set; }

        public Dictionary<string, string> Messages { get; set; }

        public string GetI18NMessage(string culture)
        {
            if (culture == null || Messages == null)
            {
                return null;
            }
            string message;
            return Messages.TryGetValue(culture, out message) ? message : null;
        }

        /// <summary>
        /// Recreates the map if it was set to null and overwrites an existing culture entry. A null
        /// culture throws from the dictionary indexer.
        /// </summary>
        public void SetI18NMessage(string culture, string message)
        {
            if (Messages == null)
            {
                Messages = new Dictionary<string, string>();
            }
            Messages[culture] = message;
        }
    }
}
