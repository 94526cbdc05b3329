using System;

namespace Valnenor.DBSystem
{
    /// <summary>
    /// A folder on a catalogued disc; its children are its folders and files.
    /// </summary>
    [Serializable]
    public class MakFolder : MakBaseObject
    {
        public string Name { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastAccess { get; set; }
        public DateTime dtmLastWrite { get; set; }
    }
}
