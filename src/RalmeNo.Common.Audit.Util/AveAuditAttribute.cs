/*
 * Carries no data: applying it records only that it is present.
 */
using System;

namespace RalmeNo.Common.Audit.Util
{
    public class AveAuditAttribute : Attribute
    {
        public AveAuditAttribute()
        {
        }
    }
}
