/*
 * Event id values for profile change failures.
 */
namespace RalmeNo.GCommon.Utility.I18N.EventIds.Configuration.Profile
{
    public enum ProfileEventIds
    {
        ModifyProfileFailed,
        ModifyLogicalProfileFailed
    }
}
