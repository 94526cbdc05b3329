/*
 * Writes the catalog tree as a UTF-8 XML document with a single <catalogs> root holding nested
 * category, catalog, folder and file elements. Unlike the CSV and XLS exporters, store writes each
 * closing tag after the element's children, so the nesting of the output mirrors the tree. Labels,
 * names, notes and paths go inside CDATA sections. Numbers and dates are written as plain element
 * text.
 */
using System;
using System.Text;
using Valnenor.DBSystem;
using System.IO;


namespace CDCatalog.Import_Export
{
    public class ExportToXML
    {
        private MakDBManager db;
        private string fileName;


        public ExportToXML(MakDBManager db, string FileName)
        {           
            this.db = db;
            fileName = FileName;
            
        }

        /// <summary>
        /// Dispatches on the exact runtime type name, so types with any other name, subclasses
        /// included, are skipped with their children. Categories and catalogs pass an empty path,
        /// so every path is relative to its catalog.
        /// </summary>
        private void store(StreamWriter writer, MakBaseObject root, string path)
        {
            string type = root.GetType().Name;
            switch (type)
            {
                case "MakCategory":
                    writer.WriteLine("<category><label><![CDATA[{0}]]></label>", root.DisplayLabel);
                    foreach (MakBaseObject obj in root.Children)
                    {
                        store(writer, obj, "");
                    }
                    writer.WriteLine("</category>");
                    break;
                case "MakCD":
                    MakCD CD = root as MakCD;
                    // A catalog with no children has its Children list replaced by the result of
                    // Valnenor.Util.DeSerialize before the catalog is written. The new list stays
                    // on the object.
                    if (CD.Children.Count == 0)
                    {
                        CD.Children = Valnenor.Util.DeSerialize(CD);
                    }
                    writer.WriteLine("<catalog>");                       
                    writer.WriteLine("<label><![CDATA[{0}]]></label>", CD.DisplayLabel);
                    writer.WriteLine("<volumeLabel><![CDATA[{0}]]></volumeLabel>", CD.VolumeLabel);
                    writer.WriteLine("<note><![CDATA[{0}]]></note>", CD.Description);
                    writer.WriteLine("<shelfIndex>{0}</shelfIndex>", CD.Shelf);
                    writer.WriteLine("<serial>{0}</serial>", CD.Serial);
                    writer.WriteLine("<capacity>{0}</capacity>", CD.Capacity);
                    writer.WriteLine("<freespace>{0}</freespace>", CD.FreeSpace);
                    writer.WriteLine("<created>{0}</created>", CD.Created);
                    foreach (MakBaseObject obj in CD.Children)
                    {
                        store(writer, obj, "");
                    }
                    writer.WriteLine("</catalog>");
                    break;
                case "MakFolder":
                    MakFolder folder = root as MakFolder;
                    writer.WriteLine("<folder>");
                    writer.WriteLine("<label><![CDATA[{0}]]></label>", folder.DisplayLabel);
                    writer.WriteLine("<name><![CDATA[{0}]]></name>", folder.Name);
                    // For a folder "Docs" at catalog level the path is empty, giving
                    // <path>\Docs</path>. Its children receive "\Docs" as their path.
                    writer.WriteLine("<path><![CDATA[{0}\\{1}]]></path>", path, folder.Name);
                    writer.WriteLine("<created>{0}</created>", folder.Created);
                    writer.WriteLine("<lastAccess>{0}</lastAccess>", folder.LastAccess);
                    writer.WriteLine("<lastWrite>{0}</lastWrite>", folder.dtmLastWrite);
                    foreach (MakBaseObject fold in folder.Children)
                    {
                        store(writer, fold, path+"\\"+folder.Name);
                    }
                    writer.WriteLine("</folder>");
                    break;
                case "MakFile":
                    MakFile file = root as MakFile;
                    writer.WriteLine("<file>");
                    writer.WriteLine("<label><![CDATA[{0}]]></label>", file.DisplayLabel);
                    writer.WriteLine("<name><![CDATA[{0}]]></name>", file.Name);
                    writer.WriteLine("<path><![CDATA[{0}\\{1}]]></path>", path, file.Name);
                    writer.WriteLine("<size>{0}</size>", file.Size);
                    writer.WriteLine("<type>{0}</type>", file.Type);
                    writer.WriteLine("<created>{0}</created>", file.Created);
                    writer.WriteLine("<lastAccess>{0}</lastAccess>", file.LastAccess);
                    writer.WriteLine("<lastWrite>{0}</lastWrite>", file.dtmLastWrite);
                    writer.WriteLine("</file>");
                    break;

            }
        }

        public void export()
        {
            StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8);
            // The declared encoding matches the writer's UTF-8. The <catalogs> tags around the
            // walk give the document its single root element.
            writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            writer.WriteLine("<catalogs>");
            foreach (MakBaseObject obj in this.db.Root.Children)
            {
                store(writer, obj, "");
            }
            writer.WriteLine("</catalogs>");
            writer.Flush();
            writer.Close();
        }
    }

}
