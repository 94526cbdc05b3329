/*
 * Writes the catalog tree in UTF-8 as semicolon-separated lines, one per category, catalog, folder
 * or file. Each line starts with a record-type word followed by quoted fields. export opens the
 * target file and walks the root's children, and store recurses depth-first so that each record is
 * followed by its children's records. Folder and file paths are built on the way down.
 */
using System;
using System.Text;
using Valnenor.DBSystem;
using System.IO;

namespace CDCatalog.Import_Export
{
    public class ExportToCSV
    {
        private MakDBManager db;
        private string fileName;


        public ExportToCSV(MakDBManager db, string FileName)
        {
            this.db = db;
            fileName = FileName;
        }

        /// <summary>
        /// Dispatches on the exact runtime type name, so any type whose name is not one of the four
        /// cases, subclasses included, is skipped along with its children. path is the folder path
        /// above root and restarts empty under categories and catalogs.
        /// </summary>
        private void store(StreamWriter writer, MakBaseObject root, string path)
        {
            string type = root.GetType().Name;
            switch (type)
            {
                case "MakCategory":
                    writer.WriteLine("CATEGORY;\"{0}\"", root.DisplayLabel);
                    foreach (MakBaseObject obj in root.Children)
                    {
                        store(writer, obj, "");
                    }
                    break;
                case "MakCD":
                    MakCD CD = root as MakCD;
                    // A catalog whose Children list is empty gets it replaced by the result of
                    // Valnenor.Util.DeSerialize before its entries are written. The replacement
                    // stays on the object after the export.
                    if (CD.Children.Count == 0)
                    {
                        CD.Children = Valnenor.Util.DeSerialize(CD);
                    }
                    writer.Write("CATALOG;");
                    writer.Write("\"{0}\";", CD.DisplayLabel);
                    writer.Write("\"{0}\";", CD.VolumeLabel);
                    writer.Write("\"{0}\";", CD.Description);
                    writer.Write("\"{0}\";", CD.Shelf);
                    writer.Write("\"{0}\";", CD.Serial);
                    writer.Write("\"{0}\";", CD.Capacity);
                    writer.Write("\"{0}\";", CD.FreeSpace);
                    writer.WriteLine("\"{0}\";", CD.Created);
                    foreach (MakBaseObject obj in CD.Children)
                    {
                        store(writer, obj, "");
                    }
                    break;
                case "MakFolder":
                    MakFolder folder = root as MakFolder;
                    writer.Write("FOLDER;");
                    writer.Write("\"{0}\";", folder.DisplayLabel);
                    writer.Write("\"{0}\";", folder.Name);
                    // The path is the parent path plus a backslash and the name. A folder "Docs"
                    // directly under a catalog gets "\Docs", and a file "a.txt" inside it gets
                    // "\Docs\a.txt".
                    writer.Write("\"{0}\\{1}\";", path, folder.Name);
                    writer.Write("\"{0}\";", folder.Created);
                    writer.Write("\"{0}\";", folder.LastAccess);
                    writer.WriteLine("\"{0}\";", folder.dtmLastWrite);
                    foreach (MakBaseObject fold in folder.Children)
                    {
                        store(writer, fold, path + "\\" + folder.Name);
                    }
                    break;
                case "MakFile":
                    MakFile file = root as MakFile;
                    writer.Write("FILE;");
                    writer.Write("\"{0}\";", file.DisplayLabel);
                    writer.Write("\"{0}\";", file.Name);
                    writer.Write("\"{0}\\{1}\";", path, file.Name);
                    writer.Write("\"{0}\";", file.Created);
                    writer.Write("\"{0}\";", file.LastAccess);
                    writer.Write("\"{0}\";", file.dtmLastWrite);
                    writer.WriteLine("\"{0}\";", file.Type);
                    break;

            }
        }

        public void export()
        {
            StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8);
            foreach (MakBaseObject obj in this.db.Root.Children)
            {
                // Each top-level child starts with an empty path. Every record ends with its own
                // WriteLine, so the file holds one line per object.
                store(writer, obj, "");
            }
            writer.Flush();
            writer.Close();
        }
    }
}
