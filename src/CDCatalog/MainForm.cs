using System;
using System.IO;
using System.Windows.Forms;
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

        public MainForm()
        {
            Text = "CD Catalog";
            Width = 800;
            Height = 600;
            db = new MakDBManager(Path.Combine(Application.StartupPath, "catalog.dat"));

            ToolStripMenuItem catalog = new ToolStripMenuItem("Catalog");
            catalog.DropDownItems.Add("New Category", null, newCategory_Click);
            catalog.DropDownItems.Add("Export...", null, export_Click);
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
