/*
 * Types for catalog data: the catalog kind and tree node kind enums, a delegate that adds data
 * under a tree node, and TreeBase, a serializable record for one entry that can carry the
 * CDInsertEventArgs of its disc or folder.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Xml.Serialization;
using CDCatalog.Codes;

#region Data Types

public enum CatalogType
{
    CD = 0,
    Folder = 1
}

public enum TreeNodeType
{
    Catalog = 0,
    CD = 1,
    Folder = 2,
    File = 3
}
#endregion

namespace CDCatalog
{
    public delegate void AddToTree(TreeNode root, TreeBase data);

    [Serializable()]
    public class TreeBase
    {
        public int Tag { set; get; }
        public string Value { set; get; }
        public TreeNodeType Type { get; set; } //0 - catalog, 1 - cd, 2 - folder, 3 - file
        public CDInsertEventArgs CDEvent = null;
        public CatalogType CatalogType { get; set; }
        public string Comments { set; get; }
    }
}
