/*
 * Writes the catalog tree as an HTML table marked with an Excel ProgId, in Windows-1254 encoding.
 * export writes the header row, then the rows that store produces in a depth-first walk over the
 * root's children, then the closing tags. The rows for different record kinds put different values
 * in the same columns, which is why the header names are combined. Category, catalog and file rows
 * have nine cells; folder rows have seven.
 */
using System;
using System.Text;
using Valnenor.DBSystem;
using System.IO;

namespace CDCatalog.Import_Export
{
    public class ExportToXLS
    {
        private MakDBManager db;
        private string fileName;

        public ExportToXLS(MakDBManager db, string FileName)
        {
            this.db = db;
            fileName = FileName;
        }

        /// <summary>
        /// Dispatches on the exact runtime type name, so types with any other name are skipped
        /// along with their children. Each record becomes one &lt;tr&gt; with one &lt;td&gt; per
        /// line. A folder's children are written after its row, with the folder's name appended to
        /// their path.
        /// </summary>
        private void store(StreamWriter writer, MakBaseObject root, string path)
        {
            string type = root.GetType().Name;
            switch (type)
            {
                // A category row carries only its type and label. Seven empty cells pad it to the
                // nine header columns.
                case "MakCategory":
                    writer.WriteLine("<tr>");
                    writer.WriteLine("<td>CATEGORY</td>");
                    writer.WriteLine("<td>{0}</td>", root.DisplayLabel);
                    writer.WriteLine("<td></td>");
                    writer.WriteLine("<td></td>");
                    writer.WriteLine("<td></td>");
                    writer.WriteLine("<td></td>");
                    writer.WriteLine("<td></td>");
                    writer.WriteLine("<td></td>");
                    writer.WriteLine("</tr>");
                    foreach (MakBaseObject obj in root.Children)
                    {
                        store(writer, obj, "");
                    }
                    break;
                case "MakCD":
                    MakCD CD = root as MakCD;
                    // An empty Children list is filled from Valnenor.Util.DeSerialize before the
                    // catalog's rows are written, and the object keeps that list afterwards.
                    if (CD.Children.Count == 0)
                    {
                        CD.Children = Valnenor.Util.DeSerialize(CD);
                    }
                    // Catalog cells follow the header order exactly: created fifth, serial sixth,
                    // free space seventh, shelf eighth and capacity ninth. This order differs from
                    // the one the CSV and XML exporters use.
                    writer.WriteLine("<tr>");
                    writer.WriteLine("<td>CATALOG</td>");
                    writer.WriteLine("<td>{0}</td>", CD.DisplayLabel);
                    writer.WriteLine("<td>{0}</td>", CD.VolumeLabel);
                    writer.WriteLine("<td>{0}</td>", CD.Description);
                    writer.WriteLine("<td>{0}</td>", CD.Created);
                    writer.WriteLine("<td>{0}</td>", CD.Serial);
                    writer.WriteLine("<td>{0}</td>", CD.FreeSpace);
                    writer.WriteLine("<td>{0}</td>", CD.Shelf);
                    writer.WriteLine("<td>{0}</td>", CD.Capacity);
                    writer.WriteLine("</tr>");
                    foreach (MakBaseObject obj in CD.Children)
                    {
                        store(writer, obj, "");
                    }
                    break;
                case "MakFolder":
                    MakFolder folder = root as MakFolder;
                    writer.WriteLine("<tr>");
                    writer.WriteLine("<td>FOLDER</td>");
                    writer.WriteLine("<td>{0}</td>", folder.DisplayLabel);
                    writer.WriteLine("<td>{0}</td>", folder.Name);
                    // A folder "Docs" at catalog level has an empty path, so its cell reads
                    // "\Docs", and its children receive "\Docs" as their path.
                    writer.WriteLine("<td>{0}\\{1}</td>", path, folder.Name);
                    writer.WriteLine("<td>{0}</td>", folder.Created);
                    writer.WriteLine("<td>{0}</td>", folder.LastAccess);
                    writer.WriteLine("<td>{0}</td>", folder.dtmLastWrite);
                    writer.WriteLine("</tr>");
                    foreach (MakBaseObject fold in folder.Children)
                    {
                        store(writer, fold, path + "\\" + folder.Name);
                    }
                    break;
                case "MakFile":
                    MakFile file = root as MakFile;
                    writer.WriteLine("<tr>");
                    writer.WriteLine("<td>FILE</td>");
                    writer.WriteLine("<td>{0}</td>", file.DisplayLabel);
                    writer.WriteLine("<td>{0}</td>", file.Name);
                    writer.WriteLine("<td>{0}\\{1}</td>", path, file.Name);
                    writer.WriteLine("<td>{0}</td>", file.Created);
                    writer.WriteLine("<td>{0}</td>", file.LastAccess);
                    writer.WriteLine("<td>{0}</td>", file.dtmLastWrite);
                    writer.WriteLine("<td>{0}</td>", file.Type);
                    writer.WriteLine("<td>{0}</td>", file.Size);
                    writer.WriteLine("</tr>");
                    break;

            }
        }

        /// <summary>
        /// Opens the HTML document and table and writes the bold header row. It must run before any
        /// store call, and writeXLSFooter must run after the last one, because store writes only
        /// bare &lt;tr&gt; elements that form a table only between these two.
        /// </summary>
        public void writeXLSHeader(StreamWriter writer)
        {
            writer.WriteLine("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\"");
            writer.WriteLine("xmlns:x=\"urn:schemas-microsoft-com:office:excel\"");
            writer.WriteLine("xmlns=\"http://www.w3.org/TR/REC-html40\">");
            writer.WriteLine("<head>");
            // The page declares Windows-1254, the encoding export writes in.
            writer.WriteLine("<meta http-equiv=Content-Type content=\"text/html; charset=Windows-1254\">");
            writer.WriteLine("<meta name=ProgId content=Excel.Sheet>");
            writer.WriteLine("</head>");
            writer.WriteLine("<body link=blue vlink=purple>");
            writer.WriteLine("<table border=0 cellpadding=0 cellspacing=0 style='border-collapse:collapse;table-layout:fixed;'>");
            writer.WriteLine("<tr>");
            writer.WriteLine("<td style='font-weight:bold'>TYPE</td>");
            writer.WriteLine("<td style='font-weight:bold'>DISPLAY LABEL</td>");
            writer.WriteLine("<td style='font-weight:bold'>VOLUME/ACTUAL LABEL</td>");
            writer.WriteLine("<td style='font-weight:bold'>DESCRIPTION / PATH</td>");
            writer.WriteLine("<td style='font-weight:bold'>CREATED</td>");
            writer.WriteLine("<td style='font-weight:bold'>SERIAL / LAST ACCESS</td>");
            writer.WriteLine("<td style='font-weight:bold'>FREE SPACE / TYPE</td>");
            writer.WriteLine("<td style='font-weight:bold'>SHELF INDEX</td>");
            writer.WriteLine("<td style='font-weight:bold'>CAPACITY</td>");
            writer.WriteLine("</tr>");
        }
        /// <summary>
        /// Closes the table, body and html elements that writeXLSHeader opened.
        /// </summary>
        public void writeXLSFooter (StreamWriter writer){
            writer.WriteLine("</table>");
            writer.WriteLine("</body>");
            writer.WriteLine("</html>");
        }
        public void export()
        {
            // If this encoding and the charset declared in the header ever differ, characters
            // outside ASCII in labels and paths will be read wrongly.
            StreamWriter writer = new StreamWriter(fileName, false, Encoding.GetEncoding("Windows-1254"));
            this.writeXLSHeader(writer);
            foreach (MakBaseObject obj in this.db.Root.Children)
            {
                store(writer, obj, "");
            }
            this.writeXLSFooter(writer);
            writer.Flush();
            writer.Close();
        }
    }

}
