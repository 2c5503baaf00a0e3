// Stand-in for WMI's System.Management, which Mono does not implement and this machine does not
// have. It answers only the query that the code makes, "SELECT * from Win32_LogicalDisk", from
// this machine's ready fixed drives: DeviceID is the drive's name, as Path.GetPathRoot gives it
// here ("/" for the root), and VolumeSerialNumber is the device number of the drive's root
// folder, read from that drive.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Unix;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            if (_query.IndexOf("Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase) < 0)
            {
                throw new NotSupportedException("Only Win32_LogicalDisk is answered here: " + _query);
            }

            List<ManagementObject> disks = new List<ManagementObject>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady && drive.DriveType == DriveType.Fixed)
                {
                    ManagementObject disk = new ManagementObject();
                    disk.Properties["DeviceID"] = drive.Name;
                    disk.Properties["VolumeSerialNumber"] = new UnixDirectoryInfo(drive.Name).Device.ToString("X8");
                    disks.Add(disk);
                }
            }
            return new ManagementObjectCollection(disks);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return Properties[propertyName]; }
        }
    }
}
