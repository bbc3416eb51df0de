/*
 * A generic profile whose Type selects its kind and whose Content is an untyped object.
 */
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Profile.Object
{
    /// <summary>
    /// Content is declared as object, so the data contract serializer must be told that a
    /// NotificationDto may appear there. Other unlisted custom types would fail to serialize.
    /// </summary>
    [KnownType(typeof(NotificationDto))]
    public class ProfileDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public ProfileType Type { get; set; }

        public string Farm { get; set; }

        public string Extension { get; set; }

        public object Content { get; set; }

        public bool IsDefault { get; set; }
    }
}
