/*
 * Records who created and last modified an object, both by name and by user id, plus an update
 * time held as a long.
 */
namespace RalmeNo.GCommon.Contract.Common
{
    public class ObjectInfoDto
    {
        public string CreateBy { get; set; }

        public string ModifyBy { get; set; }

        public long UpdateTime { get; set; }

        public string CreatedUserId { get; set; }

        public string ModifiedUserId { get; set; }
    }
}
