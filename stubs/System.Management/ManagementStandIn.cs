// Stand-in for System.Management (WMI), which Mono does not implement. It answers
// "select * from Win32_LogicalDisk [where ...]" from this machine: the folder named by the CDROM
// environment variable stands for the CD-ROM drive (DriveType 5), with a disc in it while the
// folder holds any entry; every other logical drive is a fixed disk (DriveType 3). The WHERE
// conditions, joined by "and", are evaluated on each row.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Only "select * from Win32_LogicalDisk", with an optional where, is parsed here; real
            // WMI answers any WQL query on any class, while this throws NotSupportedException.
            Match select = Regex.Match(query, @"^\s*select\s+\*\s+from\s+Win32_LogicalDisk(?:\s+where\s+(.+))?$", RegexOptions.IgnoreCase);
            if (!select.Success)
            {
                throw new NotSupportedException("Only Win32_LogicalDisk is answered here: " + query);
            }
            ManagementObjectCollection found = new ManagementObjectCollection();
            foreach (ManagementObject disk in logicalDisks())
            {
                if (!select.Groups[1].Success || matches(disk, select.Groups[1].Value))
                {
                    found.Add(disk);
                }
            }
            return found;
        }

        // The searcher holds no connection here, so there is nothing to release.
        public void Dispose()
        {
        }

        private static bool matches(ManagementObject disk, string where)
        {
            foreach (string condition in Regex.Split(where.Trim(), @"\s+and\s+", RegexOptions.IgnoreCase))
            {
                // Each condition must be a single name, operator and value joined by "and"; unlike
                // WQL, or, not, parentheses and like are not understood here and throw.
                Match m = Regex.Match(condition, @"^(\w+)\s*(<=|>=|<>|!=|=|<|>)\s*'?([^']*)'?$");
                if (!m.Success)
                {
                    throw new NotSupportedException("Condition not understood: " + condition);
                }
                PropertyData property;
                if (!disk.Properties.TryGetValue(m.Groups[1].Value, out property) || property.Value == null)
                {
                    return false;
                }
                string value = Convert.ToString(property.Value, CultureInfo.InvariantCulture);
                string wanted = m.Groups[3].Value;
                decimal left, right;
                int order = decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out left)
                    && decimal.TryParse(wanted, NumberStyles.Number, CultureInfo.InvariantCulture, out right)
                    ? left.CompareTo(right) : string.Compare(value, wanted, StringComparison.OrdinalIgnoreCase);
                switch (m.Groups[2].Value)
                {
                    case "=": if (order != 0) return false; break;
                    case "<": if (order >= 0) return false; break;
                    case ">": if (order <= 0) return false; break;
                    case "<=": if (order > 0) return false; break;
                    case ">=": if (order < 0) return false; break;
                    default: if (order == 0) return false; break;
                }
            }
            return true;
        }

        private static IEnumerable<ManagementObject> logicalDisks()
        {
            string cdrom = Environment.GetEnvironmentVariable("CDROM");
            if (!string.IsNullOrEmpty(cdrom))
            {
                cdrom = Path.GetFullPath(cdrom).TrimEnd(Path.DirectorySeparatorChar);
            }
            foreach (string drive in Environment.GetLogicalDrives())
            {
                if (drive != cdrom)
                {
                    DriveInfo info = new DriveInfo(drive);
                    yield return disk(drive, 3, "Local Fixed Disk", (ulong)info.TotalSize, (ulong)info.AvailableFreeSpace, info.VolumeLabel, drive);
                }
            }
            if (!string.IsNullOrEmpty(cdrom))
            {
                // The disc is the folder mounted at the drive, else the drive's folder itself.
                string disc = mountedFolder(cdrom) ?? cdrom;
                // The CD's Size here is the total length of the files under the folder, not the
                // capacity of a volume as WMI reports it.
                ulong size = 0;
                if (Directory.Exists(cdrom))
                {
                    foreach (FileInfo file in new DirectoryInfo(cdrom).GetFiles("*", SearchOption.AllDirectories))
                    {
                        size += (ulong)file.Length;
                    }
                }
                yield return disk(cdrom, 5, "CD-ROM Disc", size, 0, Path.GetFileName(disc), disc);
            }
        }

        private static ManagementObject disk(string drive, uint type, string description, ulong size, ulong free, string label, string serialSource)
        {
            // FNV-1a hash of the disc's folder, so another disc gives another serial.
            uint serial = 2166136261;
            foreach (char c in serialSource)
            {
                serial = (serial ^ c) * 16777619;
            }
            ManagementObject mo = new ManagementObject();
            mo.set("DeviceID", drive);
            mo.set("Name", drive);
            mo.set("Caption", drive);
            mo.set("DriveType", type);
            mo.set("Description", description);
            mo.set("FileSystem", new DriveInfo(drive).DriveFormat);
            mo.set("Size", size);
            mo.set("FreeSpace", free);
            mo.set("VolumeName", label);
            mo.set("VolumeSerialNumber", serial.ToString("X8"));
            return mo;
        }

        /// <summary>
        /// The device and source folder of what is mounted at the path (from
        /// /proc/self/mountinfo), or null when nothing is mounted there.
        /// </summary>
        private static string mountedFolder(string path)
        {
            string found = null;
            if (File.Exists("/proc/self/mountinfo"))
            {
                foreach (string line in File.ReadAllLines("/proc/self/mountinfo"))
                {
                    string[] fields = line.Split(' ');
                    if (fields.Length > 4 && fields[4].Replace("\\040", " ") == path)
                    {
                        found = fields[2] + ":" + fields[3].Replace("\\040", " ");
                    }
                }
            }
            return found;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        // The rows are plain objects here, so there is nothing to release.
        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        private PropertyDataCollection properties = new PropertyDataCollection();

        public PropertyDataCollection Properties
        {
            get { return properties; }
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName].Value; }
        }

        internal void set(string name, object value)
        {
            PropertyData property = new PropertyData();
            property.Value = value;
            properties[name] = property;
        }
    }

    public class PropertyDataCollection : Dictionary<string, PropertyData>
    {
        public PropertyDataCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }
}
