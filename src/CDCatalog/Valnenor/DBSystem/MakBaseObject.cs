using System;
using System.Collections.Generic;
using System.ComponentModel;
using CDCatalog;

namespace Valnenor.DBSystem
{
    /// <summary>
    /// Base of every catalogue node; as a TreeBase it is also the data of a node in the main
    /// window's tree.
    /// </summary>
    [Serializable]
    public class MakBaseObject : TreeBase
    {
        private List<MakBaseObject> children = new List<MakBaseObject>();

        public string DisplayLabel { get; set; }

        [Browsable(false)]
        public virtual List<MakBaseObject> Children
        {
            get { return children; }
            set { children = value; }
        }
    }
}
