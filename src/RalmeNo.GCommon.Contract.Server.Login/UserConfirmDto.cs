/*
 * Maps each ConfirmType to a list of ConfirmModule entries; the dictionary stays null until set.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.Login
{
    public class UserConfirmDto
    {
        public Dictionary<ConfirmType, List<ConfirmModule>> ConfirmData { get; set; }
    }
}
