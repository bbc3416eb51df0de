/*
 * Data object for a physical device: identity, type and space figures, path, state and a list of
 * password strings. BuildValidateXRI puts XFactory.FolderPrefix in front of rooted or UNC paths.
 */
using System.Collections.Generic;
using RalmeNo.Media.Storage;

namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class PhysicalDeviceDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        public int SpaceType { get; set; }

        public long PhysicalDeviceSpace { get; set; }

        public double UseSpace { get; set; }

        public List<string> Password { get; set; }

        public string Path { get; set; }

        public int IsOldRecord { get; set; }

        public int State { get; set; }

        /// <summary>
        /// C:\data or \\host\share gain the prefix. A relative path such as data\x comes back
        /// unchanged, and so does null, since the null check short-circuits first.
        /// </summary>
        public string BuildValidateXRI()
        {
            return Path != null && (System.IO.Path.IsPathRooted(Path) || Path.StartsWith(@"\\")) ? XFactory.FolderPrefix + Path : Path;
        }

        public void UpdatePassword(List<string> passwords)
        {
            Password = passwords;
        }
    }
}
