using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CDCatalog.Codes;
using CDCatalog.Forms;
using Valnenor.DBSystem;

namespace CDCatalog
{
    /// <summary>
    /// The main window: the catalogue's tree, and the selected entry in a PropertyGrid.
    /// </summary>
    public class MainForm : Form
    {
        private MakDBManager db;
        private TreeView tree = new TreeView();
        private PropertyGrid grid = new PropertyGrid();
        private CDUtil cdUtil;
        private ToolStripMenuItem newCD = new ToolStripMenuItem("New CD");
        private ToolStripMenuItem eject = new ToolStripMenuItem("Eject");
        private ToolStripMenuItem close = new ToolStripMenuItem("Close");

        public MainForm()
        {
            Text = "CD Catalog";
            Width = 800;
            Height = 600;
            db = new MakDBManager(Path.Combine(Application.StartupPath, "catalog.dat"));

            ToolStripMenuItem catalog = new ToolStripMenuItem("Catalog");
            catalog.DropDownItems.Add("New Category", null, newCategory_Click);
            catalog.DropDownItems.Add(newCD);
            catalog.DropDownItems.Add("New Folder...", null, newFolder_Click);
            catalog.DropDownItems.Add(eject);
            catalog.DropDownItems.Add(close);
            catalog.DropDownItems.Add("Export...", null, export_Click);
            catalog.DropDownOpening += listDrives;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(catalog);

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            tree.Dock = DockStyle.Fill;
            grid.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(tree);
            split.Panel2.Controls.Add(grid);
            Controls.Add(split);
            Controls.Add(menu);
            MainMenuStrip = menu;

            tree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { grid.SelectedObject = e.Node.Tag; };
            grid.PropertyValueChanged += grid_PropertyValueChanged;
            cdUtil = new CDUtil(this);
            cdUtil.OnCdInserted += cdUtil_OnCdInserted;
            Load += delegate { cdUtil.start(); };
            FormClosed += delegate { cdUtil.stop(); };
            foreach (MakBaseObject obj in db.Root.Children)
            {
                addToTree(null, obj);
            }
        }

        /// <summary>
        /// Fits the AddToTree delegate: shows data and all below it under root, or at the top of
        /// the tree when root is null.
        /// </summary>
        public void addToTree(TreeNode root, TreeBase data)
        {
            MakBaseObject obj = (MakBaseObject)data;
            TreeNode node = new TreeNode(obj.DisplayLabel);
            node.Tag = obj;
            (root == null ? tree.Nodes : root.Nodes).Add(node);
            MakCD cd = obj as MakCD;
            if (cd != null && cd.Children.Count == 0)
            {
                cd.Children = Valnenor.Util.DeSerialize(cd);
            }
            foreach (MakBaseObject child in obj.Children)
            {
                addToTree(node, child);
            }
        }

        /// <summary>
        /// Fits the AddToTree delegate: adds data to the catalogue under root, or when root is
        /// null under the category selected in the tree, else at the top; saves the catalogue and
        /// shows data in the tree.
        /// </summary>
        private void addToCatalog(TreeNode root, TreeBase data)
        {
            root = root ?? tree.SelectedNode;
            if (root != null && !(root.Tag is MakCategory))
            {
                root = null;
            }
            (root == null ? db.Root : (MakBaseObject)root.Tag).Children.Add((MakBaseObject)data);
            db.Save();
            addToTree(root, data);
        }

        /// <summary>
        /// Catalogues the disc or folder that CDUtil reports. CDUtil raises this on its polling
        /// thread too, so the disc reaches the tree and the catalogue on the window's thread.
        /// </summary>
        private void cdUtil_OnCdInserted(object sender, CDInsertEventArgs e)
        {
            MakCD cd = new MakCD();
            cd.DisplayLabel = e.VolumeName;
            cd.VolumeLabel = e.VolumeName;
            cd.Description = e.Description;
            cd.Serial = e.VolumeSerialNumber;
            cd.Capacity = e.Size == "" ? 0 : long.Parse(e.Size);
            cd.FreeSpace = long.Parse(e.FreeSpace);
            cd.Created = DateTime.Now;
            cd.Children = readFolder(new DirectoryInfo(e.DeviceID));
            Invoke(new AddToTree(addToCatalog), null, cd);
        }

        /// <summary>
        /// The folders and files in dir, each folder with all below it.
        /// </summary>
        private static List<MakBaseObject> readFolder(DirectoryInfo dir)
        {
            List<MakBaseObject> items = new List<MakBaseObject>();
            foreach (FileSystemInfo info in dir.GetFileSystemInfos())
            {
                FileInfo fileInfo = info as FileInfo;
                MakFolder item = fileInfo == null ? new MakFolder() : new MakFile { Type = fileInfo.Extension, Size = fileInfo.Length };
                item.DisplayLabel = info.Name;
                item.Name = info.Name;
                item.Created = info.CreationTime;
                item.LastAccess = info.LastAccessTime;
                item.dtmLastWrite = info.LastWriteTime;
                if (fileInfo == null)
                {
                    item.Children = readFolder((DirectoryInfo)info);
                }
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Lists the CD drives under New CD, Eject and Close each time the Catalog menu opens.
        /// </summary>
        private void listDrives(object sender, EventArgs e)
        {
            newCD.DropDownItems.Clear();
            eject.DropDownItems.Clear();
            close.DropDownItems.Clear();
            foreach (string drive in cdUtil.CDDrives)
            {
                // Entries look like "E:\ Label"; the tray is addressed by the part before the space.
                string letter = drive.Split(' ')[0];
                newCD.DropDownItems.Add(drive, null, delegate { cdUtil.menuNewCD(drive); });
                eject.DropDownItems.Add(drive, null, delegate { cdUtil.eject(letter); });
                close.DropDownItems.Add(drive, null, delegate { cdUtil.close(letter); });
            }
        }

        private void newFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    cdUtil.menuNewFolder(dialog.SelectedPath);
                }
            }
        }

        private void newCategory_Click(object sender, EventArgs e)
        {
            MakCategory category = new MakCategory();
            category.DisplayLabel = "New Category";
            db.Root.Children.Add(category);
            db.Save();
            addToTree(null, category);
            tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1];
        }

        private void grid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            tree.SelectedNode.Text = ((MakBaseObject)tree.SelectedNode.Tag).DisplayLabel;
            db.Save();
        }

        private void export_Click(object sender, EventArgs e)
        {
            using (Export export = new Export())
            {
                export.db = db;
                export.ShowDialog(this);
            }
        }
    }
}
