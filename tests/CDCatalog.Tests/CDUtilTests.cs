/*
 * Exercises CDUtil and MainForm on a temporary folder tree. Each test creates an empty drive
 * folder and two disc folders, points CDROM at the drive, and swaps discs by unmounting and
 * bind-mounting a disc folder at the drive. Events raised by CDUtil are gathered into a list under
 * a lock, because polling can raise them on another thread. Dispose unmounts the drive, clears
 * CDROM and deletes the tree, so no disc is left over for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CDCatalog.Codes;
using Valnenor.DBSystem;
using Xunit;

namespace CDCatalog.Tests
{
    /// <summary>
    /// CDUtil on the stand-ins: CDROM names an empty folder standing for the drive, and a disc is
    /// put in by bind-mounting a disc folder there (needs root, as CI runs).
    /// </summary>
    [Collection("CDROM")]
    public class CDUtilTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own random folder, so the files of one test never reach
        /// another.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string drive;
        /// <summary>
        /// No form is passed in; the tests call CDUtil's members directly and read its events from
        /// the inserted list.
        /// </summary>
        private readonly CDUtil util = new CDUtil(null);
        private readonly List<CDInsertEventArgs> inserted = new List<CDInsertEventArgs>();

        public CDUtilTests()
        {
            drive = Path.Combine(root, "drive");
            Directory.CreateDirectory(drive);
            Directory.CreateDirectory(Path.Combine(root, "discA", "music"));
            // Five bytes, so discA's size comes out as "5" in the tests below; discB's photo is
            // three bytes.
            File.WriteAllText(Path.Combine(root, "discA", "music", "song.mp3"), "12345");
            Directory.CreateDirectory(Path.Combine(root, "discB"));
            File.WriteAllText(Path.Combine(root, "discB", "photo.jpg"), "123");
            Environment.SetEnvironmentVariable("CDROM", drive);
            // The lock pairs with the one the assertions take, since the polling thread may add to
            // the list while a test reads it.
            util.OnCdInserted += delegate(object sender, CDInsertEventArgs e) { lock (inserted) inserted.Add(e); };
        }

        public void Dispose()
        {
            // Unmounts before the tree is deleted, so the drive folder is no longer a mount point;
            // when nothing is mounted the call just fails and its exit code is ignored.
            run("umount", drive);
            Environment.SetEnvironmentVariable("CDROM", null);
            Directory.Delete(root, true);
        }

        private static void run(string command, params string[] arguments)
        {
            // The exit code is never checked; callers rely on failed umount calls being harmless.
            ProcessStartInfo start = new ProcessStartInfo(command, string.Join(" ", arguments)) { UseShellExecute = false };
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
            }
        }

        private void insert(string disc)
        {
            // Removes the previous disc first so bind mounts do not stack on the drive folder.
            run("umount", drive);
            run("mount", "--bind", Path.Combine(root, disc), drive);
        }

        [Fact]
        public void CDDrivesListsTheDriveWithTheLabelOfEachDisc()
        {
            insert("discA");
            // An entry is the drive path, a space and the label. For a bind mount, mountinfo's
            // root field is "<root>/discA", so the label is the last part of that path, "discA".
            Assert.Equal(new[] { drive + " discA" }, util.CDDrives);
            Assert.Equal("discA", util.getVolumeLabel(drive));
            insert("discB");
            Assert.Equal(new[] { drive + " discB" }, util.CDDrives);
            Assert.Equal("discB", util.getVolumeLabel(drive));
        }

        [Fact]
        public void AnEmptyDriveHasNoLabelNoActiveDiscAndRaisesNothing()
        {
            // With nothing mounted, the label is "-Empty-", and choosing that entry under New CD
            // must raise no event.
            Assert.Equal("-Empty-", util.getVolumeLabel(drive));
            Assert.Empty(util.ActiveCDDrives);
            Assert.Empty(util.ActiveCDDrivesWithSerials);
            util.menuNewCD(drive + " -Empty-");
            Assert.Empty(inserted);
        }

        [Fact]
        public void ActiveCDDrivesGiveEachDiscItsLabelAndItsOwnSerial()
        {
            insert("discA");
            Assert.Equal(new[] { drive + " - discA" }, util.ActiveCDDrives);
            string serialA = util.ActiveCDDrivesWithSerials[0];
            // The serial part is eight hex digits, which matches the X8 format the serial is
            // written in.
            Assert.Matches("^" + drive + "-[0-9A-F]{8}-discA$", serialA);
            insert("discB");
            string serialB = util.ActiveCDDrivesWithSerials[0];
            Assert.Matches("^" + drive + "-[0-9A-F]{8}-discB$", serialB);
            // The labels are removed, so only the drive and serial parts are compared; a different
            // disc folder hashes to a different serial.
            Assert.NotEqual(serialA.Replace("discA", ""), serialB.Replace("discB", ""));
        }

        [Fact]
        public void NewCDRaisesTheDetailsOfTheDiscInTheChosenDrive()
        {
            insert("discA");
            util.menuNewCD(util.CDDrives[0]);

            CDInsertEventArgs disc = Assert.Single(inserted);
            Assert.Equal(drive, disc.DeviceID);
            Assert.Equal("discA", disc.VolumeName);
            // Size is the sum of the file lengths under the drive: only song.mp3, five bytes.
            Assert.Equal("5", disc.Size);
            Assert.Equal(util.ActiveCDDrivesWithSerials[0], drive + "-" + disc.VolumeSerialNumber + "-discA");
        }

        [Fact]
        public void NewFolderRaisesTheFolderWithItsDriveAndNothingForAMissingFolder()
        {
            string folder = Path.Combine(root, "discA");
            util.menuNewFolder(folder);
            // A folder that does not exist must raise nothing, so exactly one event is expected.
            util.menuNewFolder(Path.Combine(root, "missing"));

            CDInsertEventArgs local = Assert.Single(inserted);
            Assert.Equal(folder, local.DeviceID);
            Assert.Equal("discA", local.VolumeName);
            Assert.Equal("Local folder", local.VolumeSerialNumber);
            // The size expected is that of the drive "/", not the total of the folder's own files.
            Assert.Equal(new DriveInfo("/").TotalSize.ToString(), local.Size);
        }

        [Fact]
        public void PollingRaisesOnceForEachDiscPutIn()
        {
            util.start();
            try
            {
                insert("discA");
                // The waits give the polling thread time to see each disc before it is swapped or
                // polling stops. Each disc must be raised once, in order, even though it stays
                // present across several polls.
                Thread.Sleep(3000);
                insert("discB");
                Thread.Sleep(2500);
            }
            finally
            {
                util.stop();
            }
            lock (inserted)
            {
                Assert.Equal(new[] { "discA", "discB" }, inserted.ConvertAll(e => e.VolumeName));
            }
        }

        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);

        [Fact]
        public void EjectAndCloseSendTheTrayCommands()
        {
            string output = Path.Combine(root, "stdout.txt");
            // dup keeps a copy of the real standard output, and dup2 points descriptor 1 at the
            // file, so whatever eject and close write to standard output lands there; then the
            // copy is put back.
            int stdout = dup(1);
            using (FileStream file = new FileStream(output, FileMode.Create))
            {
                dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
                util.eject(drive);
                util.close(drive);
                // Standard output is restored before the FileStream is disposed, so descriptor 1
                // never refers to a closed file.
                dup2(stdout, 1);
            }
            Assert.Equal(new[] { "set cdaudio!" + drive + " door open", "set cdaudio!" + drive + " door closed" }, File.ReadAllLines(output));
        }

        [Fact]
        public void MainFormCataloguesADiscPutInWithItsFoldersAndFiles()
        {
            // MainForm opens catalog.dat beside the application, so the file is deleted first to
            // start from an empty catalogue, and again after it is read.
            string catalog = Path.Combine(Application.StartupPath, "catalog.dat");
            File.Delete(catalog);
            using (MainForm form = new MainForm())
            {
                form.Show();
                insert("discA");
                // Waits up to 100 × 50 ms = 5 s, pumping messages because addToCatalog runs
                // through Invoke on the window's thread. The catalogue file appears once db.Save
                // has run.
                for (int i = 0; i < 100 && !File.Exists(catalog); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                form.Close();
            }
            // No category is selected, so addToCatalog puts the disc at the top and it is the
            // root's only child.
            MakCD disc = (MakCD)new MakDBManager(catalog).Root.Children.Single();
            File.Delete(catalog);

            Assert.Equal("discA", disc.VolumeLabel);
            Assert.Equal(5, disc.Capacity);
            // The disc's folders are kept as bytes in the catalogue file, so they are read back
            // through DeSerialize.
            MakFolder music = (MakFolder)Valnenor.Util.DeSerialize(disc).Single();
            MakFile song = (MakFile)music.Children.Single();
            Assert.Equal(new object[] { "music", "song.mp3", ".mp3", 5L }, new object[] { music.Name, song.Name, song.Type, song.Size });
        }
    }
}
