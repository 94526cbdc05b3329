using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Valnenor.DBSystem
{
    /// <summary>
    /// A catalogued disc. Its folders and files are not part of the catalogue file's object
    /// graph: they are kept serialized with the disc, so a disc read from the file has no
    /// children until Util.DeSerialize is called for it.
    /// </summary>
    [Serializable]
    public class MakCD : MakBaseObject
    {
        [NonSerialized]
        private List<MakBaseObject> contents = new List<MakBaseObject>();
        internal byte[] serializedContents;

        public string VolumeLabel { get; set; }
        public string Description { get; set; }
        public string Shelf { get; set; }
        public string Serial { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
        public DateTime Created { get; set; }

        public override List<MakBaseObject> Children
        {
            get { return contents ?? (contents = new List<MakBaseObject>()); }
            set { contents = value; }
        }

        [OnSerializing]
        private void storeContents(StreamingContext context)
        {
            // Contents that were never loaded keep the form they were read with.
            if (Children.Count > 0)
            {
                serializedContents = Util.Serialize(Children);
            }
        }
    }
}
