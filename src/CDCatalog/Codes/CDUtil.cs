/*
 * Detects optical discs through WMI queries on Win32_LogicalDisk, filtered to CD-ROM drives whose
 * size is above zero, and reports each one by raising OnCdInserted with a CDInsertEventArgs. The
 * constructor creates a polling thread and start() runs it. Each second it compares "DeviceID -
 * VolumeSerialNumber" keys with the previous pass, so a disc raises the event only when it first
 * appears. menuNewCD and menuNewFolder raise the same event on demand for one drive or a local
 * folder, on the caller's thread. The rest lists drives and labels for display and opens or closes
 * drive doors through MCI command strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;





namespace CDCatalog.Codes
{

    /// <summary>
    /// Handler signature for OnCdInserted; the sender is the CDUtil that raised it.
    /// </summary>
    public delegate void CDInserted(object sender, CDInsertEventArgs e);


    #region Codes

    public class CDUtil
    {
        /// <summary>
        /// Win32 call that maps a root path such as "D:\" to a drive type code; CDDrives compares
        /// the result with DRIVE_CDROM.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern int GetDriveType(string driveLetter);

        /// <summary>
        /// Used twice: as the Win32 drive type for CD-ROM drives, and concatenated into every WMI
        /// query as "DriveType=5".
        /// </summary>
        private const uint DRIVE_CDROM = 5;

        /// <summary>
        /// eject and close pass a null return buffer of length 0 and no callback window, so no
        /// reply text is read.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern void mciSendStringA(string lpstrCommand, string lpstrReturnString, uint uReturnLength, IntPtr hwndCallback);

        public MainForm mainForm = null;
        /// <summary>
        /// Created once in the constructor; a thread can be started only once, so start() works
        /// once per instance.
        /// </summary>
        private Thread thread;

        #region Events

        /// <summary>
        /// Backing delegate; it stays null until a handler is added.
        /// </summary>
        private event CDInserted cdInserted = null;
        public event CDInserted OnCdInserted
        {
            // Synchronized locks the instance, so adds and removes from different threads run one
            // at a time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                cdInserted += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                cdInserted -= value;
            }
        }

        #endregion

        /// <summary>
        /// The polling loop in CDREventArrived repeats while this is true.
        /// </summary>
        bool ThreadRunning = true;

        /// <summary>
        /// Only builds the polling thread; no polling or events happen until start() is called.
        /// </summary>
        public CDUtil(MainForm form)
        {
            mainForm = form;
            thread = new Thread(new ThreadStart(CDREventArrived));
        }

        public void start()
        {
            thread.Start();
        }
        public void stop()
        {
            thread.Abort();
        }

        /// <summary>
        /// Raises OnCdInserted for a local directory, or nothing if the path doesn't exist. For
        /// "D:\Music\Rock", Caption, Name and VolumeName become "Rock", and Description and
        /// DeviceID become "D:\Music\Rock".
        /// </summary>
        public void menuNewFolder(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                CDInsertEventArgs eve = new CDInsertEventArgs();
                eve.Caption = dir.Name;
                eve.Description = dir.FullName;
                eve.DeviceID = dir.FullName;
                // The drive root of the path, e.g. "D:\" from "D:\Music\Rock", or "/" from
                // "/home/music"; sizes and file system describe that whole drive, not the
                // folder.
                DriveInfo drv = new DriveInfo(Path.GetPathRoot(eve.DeviceID));
                // FreeSpace and Size are byte counts written as decimal strings, the same form the
                // WMI values take in menuNewCD.
                eve.FileSystem = drv.DriveFormat;
                eve.FreeSpace = drv.AvailableFreeSpace.ToString();
                eve.Name = dir.Name;
                eve.Size = drv.TotalSize.ToString();
                eve.VolumeName = dir.Name;
                // A fixed marker in place of a disc serial, so handlers can tell a folder entry
                // from a disc.
                eve.VolumeSerialNumber = "Local folder";

                // Handlers run synchronously here, before menuNewFolder returns.
                cdInserted(this, eve);
            }
        }

        /// <summary>
        /// Raises OnCdInserted for the disc in one drive. A drive with no disc fails the "Size &gt;
        /// 0" filter, so it raises nothing.
        /// </summary>
        public void menuNewCD(string drive)
        {
            ManagementObjectSearcher query1 = new ManagementObjectSearcher("select * from Win32_LogicalDisk where DriveType=" + DRIVE_CDROM + " and Size > 0");
            ManagementObjectCollection queryCollection1 = query1.Get();
            // Entries from CDDrives look like "E:\ Label", so the part before the first space,
            // without its trailing backslash, is the device ID that WMI reports, e.g. "E:".
            drive = drive.Split(" ".ToCharArray())[0].TrimEnd('\\');

            foreach (ManagementObject mo in queryCollection1)
            {
                // Exact, case-sensitive match: "E:" matches the device ID "E:", but "e:" does not.
                if (drive == mo.Properties["DeviceID"].Value.ToString())
                {
                    CDInsertEventArgs eve = new CDInsertEventArgs();
                    var Caption = mo.Properties["Caption"];
                    if (Caption != null)
                    {
                        eve.Caption = Convert.ToString(Caption.Value);
                    }
                    var Description = mo.Properties["Description"];
                    if (Description != null)
                    {
                        eve.Description = Description.Value.ToString();
                    }
                    var DeviceID = mo.Properties["DeviceID"];
                    if (DeviceID != null)
                    {
                        eve.DeviceID = DeviceID.Value.ToString();
                    }
                    var FileSystem = mo.Properties["FileSystem"];
                    if (FileSystem != null)
                    {
                        eve.FileSystem = FileSystem.Value.ToString();
                    }
                    var FreeSpace = mo.Properties["FreeSpace"];
                    if (FreeSpace != null)
                    {
                        eve.FreeSpace = FreeSpace.Value.ToString();
                    }
                    var Name = mo.Properties["Name"];
                    if (Name != null)
                    {
                        eve.Name = Name.Value.ToString();
                    }
                    var Size = mo.Properties["Size"];
                    if (Size != null)
                    {
                        eve.Size = Size.Value.ToString();
                    }
                    // A disc without a label has no value here, which gives an empty name.
                    eve.VolumeName = Convert.ToString(mo.Properties["VolumeName"].Value);
                    var VolumeSerialNumber = mo.Properties["VolumeSerialNumber"];
                    if (VolumeSerialNumber != null)
                    {
                        eve.VolumeSerialNumber = VolumeSerialNumber.Value.ToString();
                    }
                    // Runs once for each row whose device ID matches the requested drive.
                    cdInserted(this, eve);
                }
            }

        }

        /// <summary>
        /// Polling loop run by the background thread, so handlers called from here run on that
        /// thread. On the first pass drv is empty, so each disc already in a drive raises the
        /// event. Example: pass one sees key "E: - S1", which is not in drv, so the event fires.
        /// Pass two finds "E: - S1" in drv and stays silent. After an eject, the next pass sees no
        /// row, so the key drops out, and reinserting the disc fires the event again. A different
        /// disc in the same drive has a new serial and a new key, so it fires too.
        /// </summary>
        public void CDREventArrived()
        {
            // Keys seen on the previous pass.
            List<string> drv = new List<string>();
            
            while (ThreadRunning)
            {
                ManagementObjectSearcher query1 = new ManagementObjectSearcher("select * from Win32_LogicalDisk where DriveType=" + DRIVE_CDROM + " and Size > 0");
                ManagementObjectCollection queryCollection1 = query1.Get();
                
                List<string> newDrv = new List<string>();

                foreach (ManagementObject mo in queryCollection1)
                {
                    // Drive plus serial, so the key changes when a different disc goes into the
                    // same drive.
                    string key = string.Format("{0} - {1}", mo["DeviceID"], mo["VolumeSerialNumber"]);

                    if (!drv.Contains(key))
                    {
                        CDInsertEventArgs eve = new CDInsertEventArgs();
                        var Caption = mo.Properties["Caption"];
                        if (Caption != null)
                        {
                            eve.Caption = Convert.ToString(Caption.Value);
                        }
                        var Description = mo.Properties["Description"];
                        if (Description != null)
                        {
                            eve.Description = Description.Value.ToString();
                        }
                        var DeviceID = mo.Properties["DeviceID"];
                        if (DeviceID != null)
                        {
                            eve.DeviceID = DeviceID.Value.ToString();
                        }
                        var FileSystem = mo.Properties["FileSystem"];
                        if (FileSystem != null)
                        {
                            eve.FileSystem = FileSystem.Value.ToString();
                        }
                        var FreeSpace = mo.Properties["FreeSpace"];
                        if (FreeSpace != null)
                        {
                            eve.FreeSpace = FreeSpace.Value.ToString();
                        }
                        var Name = mo.Properties["Name"];
                        if (Name != null)
                        {
                            eve.Name = Name.Value.ToString();
                        }
                        var Size = mo.Properties["Size"];
                        if (Size != null)
                        {
                            eve.Size = Size.Value.ToString();
                        }
                        eve.VolumeName = Convert.ToString(mo.Properties["VolumeName"].Value);
                        var VolumeSerialNumber = mo.Properties["VolumeSerialNumber"];
                        if (VolumeSerialNumber != null)
                        {
                            eve.VolumeSerialNumber = VolumeSerialNumber.Value.ToString();
                        }
                        cdInserted(this, eve);
                        // Recorded so the next pass treats this disc as already reported.
                        newDrv.Add(key);
                    }
                    else
                    {
                        newDrv.Add(key);
                        drv.Remove(key);
                    }
                }
                // Releases this pass's WMI objects before the next query.
                queryCollection1.Dispose();
                query1.Dispose();
                drv = newDrv;
                // Polls once a second, so a disc inserted and removed between two passes is never
                // reported.
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// Finds drives with GetDriveType, not WMI, so empty CD drives are listed too, as "E:\
        /// -Empty-". Entries have the "E:\ Label" form that menuNewCD splits at the first space.
        /// </summary>
        public List<String> CDDrives
        {
            get
            {
                List<string> drv = new List<string>();
                foreach (string d in Environment.GetLogicalDrives())
                {
                    if (DRIVE_CDROM == GetDriveType(d))
                    {
                        drv.Add(d + " " + getVolumeLabel(d));
                    }
                }
                return drv;
            }
        }

        /// <summary>
        /// Matches when the given text contains the WMI device ID, e.g. "E:\" contains "E:". Gives
        /// "-Empty-" when no drive with a disc matches, and an empty string for a disc without a
        /// label.
        /// </summary>
        public string getVolumeLabel(string drive)
        {
            ManagementObjectSearcher query1 = new ManagementObjectSearcher("select * from Win32_LogicalDisk where DriveType=" + DRIVE_CDROM + " and Size > 0");
            ManagementObjectCollection queryCollection1 = query1.Get();
            
            foreach (ManagementObject mo in queryCollection1)
            {
                if (drive.IndexOf(mo["DeviceID"].ToString()) > -1)
                {
                    return Convert.ToString(mo["VolumeName"]);
                }
            }
            return "-Empty-";
        }

        /// <summary>
        /// Lists only drives that hold a disc, each as "E: - Label".
        /// </summary>
        public List<string> ActiveCDDrives
        {
            get
            {
                List<string> drv = new List<string>();

                ManagementObjectSearcher query1 = new ManagementObjectSearcher("select * from Win32_LogicalDisk where DriveType="+DRIVE_CDROM+" and Size > 0");
                ManagementObjectCollection queryCollection1 = query1.Get();

                foreach (ManagementObject mo in queryCollection1)
                {
                    drv.Add(string.Format("{0} - {1}", mo["DeviceID"], mo["VolumeName"]));
                }

                return drv;
            }
        }

        /// <summary>
        /// Entries look like "E:-serial-label", with hyphens and no spaces, which differs from the
        /// polling key format.
        /// </summary>
        public List<string> ActiveCDDrivesWithSerials
        {
            get
            {
                List<string> drv = new List<string>();

                ManagementObjectSearcher query1 = new ManagementObjectSearcher("select * from Win32_LogicalDisk where DriveType=" + DRIVE_CDROM + " and Size > 0");
                ManagementObjectCollection queryCollection1 = query1.Get();

                foreach (ManagementObject mo in queryCollection1)
                {
                    drv.Add(string.Format("{0}-{1}-{2}", mo["DeviceID"], mo["VolumeSerialNumber"], mo["VolumeName"]));
                }

                return drv;
            }
        }

        /// <summary>
        /// Sends an MCI "door open" command to the cdaudio device for that drive; the result is not
        /// read and exceptions are swallowed, so the caller is never told whether the door opened.
        /// </summary>
        public void eject(string driveLetter)
        {
            try
            {
                mciSendStringA("set cdaudio!" + driveLetter + " door open", null, 0, IntPtr.Zero);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as eject, but with "door closed".
        /// </summary>
        public void close(string driveLetter)
        {
            try
            {
                mciSendStringA("set cdaudio!" + driveLetter + " door closed", null, 0, IntPtr.Zero);
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion
}
