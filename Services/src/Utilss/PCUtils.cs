using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Services.Utilss
{
    /// <summary>
    /// Facts about this computer.
    /// </summary>
    public static class PCUtils
    {
        /// <summary>
        /// The fixed drives that are ready.
        /// </summary>
        public static List<ShredDrive> GetDrivesForShredding()
        {
            return DriveInfo.GetDrives()
                .Where(d => d.IsReady && d.DriveType == DriveType.Fixed)
                .Select(d => new ShredDrive { DisplayName = d.Name })
                .ToList();
        }
    }
}
