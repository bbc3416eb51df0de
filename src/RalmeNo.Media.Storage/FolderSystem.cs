/*
 * Checks a storage address that must carry the folder prefix, and records the total and free space
 * of the folder's drive or an error message. Open builds a fresh result on each call, and Validate
 * returns that same object, so Validate gives null before Open has run.
 */
using System;
using System.IO;

namespace RalmeNo.Media.Storage
{
    internal class FolderSystem : IXSystem
    {
        private readonly string xri;

        private StorageOpenValidResult result;

        public FolderSystem(string xri)
        {
            this.xri = xri;
        }

        public void Open()
        {
            result = new StorageOpenValidResult { Message = string.Empty };
            if (xri == null || !xri.StartsWith(XFactory.FolderPrefix, StringComparison.Ordinal))
            {
                result.Message = string.Format("The storage {0} can't be reached: it needs a device or a cloud service that this machine lacks.", xri);
                return;
            }
            // For "file:/srv/media" the folder is "/srv/media"; a relative rest resolves against
            // the current directory.
            string folder = xri.Substring(XFactory.FolderPrefix.Length);
            try
            {
                if (!Directory.Exists(folder))
                {
                    throw new DirectoryNotFoundException(string.Format("The folder {0} does not exist or can't be opened.", folder));
                }
                var drive = new DriveInfo(Path.GetFullPath(folder));
                result.TotalSpace = (ulong)drive.TotalSize;
                result.TotalFreeSpace = (ulong)drive.AvailableFreeSpace;
                // A zero total gives 0 instead of dividing, and 50 of 200 free gives 25.
                result.FreeSpacePercent = result.TotalSpace == 0 ? 0 : 100d * result.TotalFreeSpace / result.TotalSpace;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
        }

        public StorageOpenValidResult Validate()
        {
            return result;
        }

        public void Close()
        {
        }
    }
}
