/*
 * Device profile kinds; ModifyProfileFailedEventMessage lowercases the name into its text.
 */
namespace RalmeNo.GCommon.Utility.I18N.ContextValues.Configuration.Profile
{
    public enum ProfileType
    {
        Logical,
        Physical
    }
}
