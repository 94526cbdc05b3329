/*
 * Checks the XML, XLS and CSV exporters and the Export wizard against a catalogue that is saved
 * and then reopened from a temporary file, so the disc's folders and files are present only as
 * serialized bytes when an export runs. It also checks that saving again keeps the contents of
 * discs that were never loaded. Paths in the output are built with backslashes from the disc's
 * root: "\docs", then "\docs\a.txt".
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CDCatalog.Forms;
using CDCatalog.Import_Export;
using Valnenor.DBSystem;
using Xunit;

namespace CDCatalog.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Random names give each test instance its own catalogue and export files.
        /// </summary>
        private readonly string catalogFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
        private readonly string exportFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".out");

        /// <summary>
        /// A category holding a disc with a folder and a file, saved and opened again, so the
        /// disc's folders and files are only reached through Util.DeSerialize.
        /// </summary>
        private MakDBManager savedCatalogue()
        {
            MakDBManager db = new MakDBManager(catalogFile);
            MakFile file = new MakFile { DisplayLabel = "a.txt", Name = "a.txt", Type = ".txt", Size = 5 };
            MakFolder folder = new MakFolder { DisplayLabel = "docs", Name = "docs" };
            folder.Children.Add(file);
            MakCD cd = new MakCD { DisplayLabel = "Café disc", VolumeLabel = "CAFE", Shelf = "A1", Serial = "1A2B3C4D", Capacity = 700 };
            cd.Children.Add(folder);
            MakCategory category = new MakCategory { DisplayLabel = "Music" };
            category.Children.Add(cd);
            db.Root.Children.Add(category);
            db.Save();
            MakDBManager reopened = new MakDBManager(catalogFile);
            // Category, then disc: after reopening, the disc's Children getter returns a new empty
            // list, because its contents are not read with the object graph.
            Assert.Empty(reopened.Root.Children[0].Children[0].Children);
            return reopened;
        }

        [Fact]
        public void ExportsXmlWithFoldersAndFilesOfReopenedDisc()
        {
            new ExportToXML(savedCatalogue(), exportFile).export();

            // The disc appears as a "catalog" element inside its "category" element.
            XElement cd = XDocument.Load(exportFile).Root.Element("category").Element("catalog");
            Assert.Equal("Café disc", cd.Element("label").Value);
            Assert.Equal("A1", cd.Element("shelfIndex").Value);
            XElement folder = cd.Element("folder");
            Assert.Equal(@"\docs", folder.Element("path").Value);
            Assert.Equal(@"\docs\a.txt", folder.Element("file").Element("path").Value);
            Assert.Equal("5", folder.Element("file").Element("size").Value);
        }

        [Fact]
        public void ExportsXlsInTheCharsetThePageDeclares()
        {
            new ExportToXLS(savedCatalogue(), exportFile).export();

            // Read in Windows-1254, the charset the page declares; é is the single byte 0xE9
            // there, and the raw-byte check below would fail for UTF-8, which writes é as C3 A9.
            string html = File.ReadAllText(exportFile, Encoding.GetEncoding("Windows-1254"));
            Assert.Contains("charset=Windows-1254", html);
            Assert.Contains("<td>Café disc</td>", html);
            // Carriage returns are removed so the check holds whether lines end in CRLF or LF.
            Assert.Contains("<td>CATEGORY</td>\n<td>Music</td>", html.Replace("\r", ""));
            Assert.Contains(@"<td>\docs</td>", html);
            Assert.Contains(@"<td>\docs\a.txt</td>", html);
            Assert.Contains((byte)0xE9, File.ReadAllBytes(exportFile));
        }

        [Fact]
        public void ExportsCsvLinesForEveryNode()
        {
            new ExportToCSV(savedCatalogue(), exportFile).export();

            string[] lines = File.ReadAllLines(exportFile, Encoding.UTF8);
            // Four lines, one each for the category, disc, folder and file; the root itself writes
            // none.
            Assert.Equal(4, lines.Length);
            Assert.Equal("CATEGORY;\"Music\"", lines[0]);
            Assert.StartsWith("CATALOG;\"Café disc\";\"CAFE\";", lines[1]);
            Assert.StartsWith("FOLDER;\"docs\";\"docs\";\"\\docs\";", lines[2]);
            Assert.StartsWith("FILE;\"a.txt\";\"a.txt\";\"\\docs\\a.txt\";", lines[3]);
            // The file line ends with its type followed by a trailing semicolon.
            Assert.EndsWith(";\".txt\";", lines[3]);
        }

        [Fact]
        public void SavingAgainKeepsFoldersOfDiscsNotLoaded()
        {
            MakDBManager db = savedCatalogue();
            // Renames the category and saves with the disc's contents never loaded; storeContents
            // skips an empty Children, so the bytes read at open are written back unchanged.
            db.Root.Children[0].DisplayLabel = "Records";
            db.Save();

            MakCD cd = (MakCD)new MakDBManager(catalogFile).Root.Children[0].Children[0];
            MakFolder folder = (MakFolder)Valnenor.Util.DeSerialize(cd).Single();
            Assert.Equal("a.txt", ((MakFile)folder.Children.Single()).Name);
        }

        [Fact]
        public void ExportWizardOpensWithItsImagesAndIcon()
        {
            using (Export export = new Export())
            {
                // A 16-pixel-wide icon and seven images in listView1's large image list show that
                // the wizard's resources were loaded.
                Assert.Equal(16, export.Icon.Width);
                Assert.Equal(7, export.Controls.Find("listView1", true).Cast<System.Windows.Forms.ListView>().Single().LargeImageList.Images.Count);
            }
        }
    }
}
