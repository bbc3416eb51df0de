/*
 * Zips a folder into a zip file with Ionic.Zip. It first creates the target's parent directory
 * when the path names one that is missing.
 */
using System.IO;
using Ionic.Zip;

namespace RalmeNo.GCommon
{
    public static class ZipUtil
    {
        public static void ZipFolder(string folder, string zipFile)
        {
            string zipFolder = Path.GetDirectoryName(zipFile);
            if (!string.IsNullOrEmpty(zipFolder) && !Directory.Exists(zipFolder))
            {
                Directory.CreateDirectory(zipFolder);
            }
            using (ZipFile zip = new ZipFile())
            {
                zip.AddDirectory(folder);
                zip.Save(zipFile);
            }
        }
    }
}
