/*
 * Holds no state: neither constructor stores its arguments, so reflection finds the attribute but
 * none of its values.
 */
using System;
using RalmeNo.GCommon.Contract.Server.Audit;

namespace RalmeNo.Common.Description.Util
{
    public class AveDescriptionAttribute : Attribute
    {
        public AveDescriptionAttribute()
        {
        }

        public AveDescriptionAttribute(Type moduleType, AveAction action, string description, string details)
        {
        }
    }
}
