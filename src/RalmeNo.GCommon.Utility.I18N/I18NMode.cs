/*
 * I18N mode enum whose only member is MUI.
 */
namespace RalmeNo.GCommon.Utility.I18N
{
    public enum I18NMode
    {
        MUI
    }
}
