using System;

namespace Valnenor.DBSystem
{
    /// <summary>
    /// A file on a catalogued disc: a folder's details plus its type and size.
    /// </summary>
    [Serializable]
    public class MakFile : MakFolder
    {
        /// <summary>
        /// The file's type, e.g. its extension; hides the node type of TreeBase.
        /// </summary>
        public new string Type { get; set; }
        public long Size { get; set; }
    }
}
