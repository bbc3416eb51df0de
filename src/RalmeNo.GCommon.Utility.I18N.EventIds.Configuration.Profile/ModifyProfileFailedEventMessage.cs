/*
 * Carries the profile name, kind and exception of a failed profile change, each set once in the
 * constructor.
 */
using System;
using RalmeNo.GCommon.Utility.I18N.ContextValues.Configuration.Profile;

namespace RalmeNo.GCommon.Utility.I18N.EventIds.Configuration.Profile
{
    public class ModifyProfileFailedEventMessage
    {
        public ModifyProfileFailedEventMessage(string profileName, ProfileType profileType, Exception exception)
        {
            ProfileName = profileName;
            ProfileType = profileType;
            Exception = exception;
        }

        public string ProfileName { get; private set; }

        public ProfileType ProfileType { get; private set; }

        public Exception Exception { get; private set; }

        public override string ToString()
        {
            // For example, Tier1, Physical and an exception saying Access denied give Failed to
            // modify the physical device profile 'Tier1': Access denied. A null exception gives
            // unknown reason instead.
            string reason = Exception != null ? Exception.Message : "unknown reason";
            return string.Format("Failed to modify the {0} device profile '{1}': {2}", ProfileType.ToString().ToLowerInvariant(), ProfileName, reason);
        }
    }
}
