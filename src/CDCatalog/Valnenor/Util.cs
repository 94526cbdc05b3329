/*
 * Turns a disc's list of folders and files into bytes with BinaryFormatter and back, so MakCD can
 * keep its contents outside the object graph of the catalogue file.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Valnenor.DBSystem;

namespace Valnenor
{
    public static class Util
    {
        /// <summary>
        /// Returns the folders and files kept serialized with the disc; none when it has none.
        /// </summary>
        public static List<MakBaseObject> DeSerialize(MakCD cd)
        {
            if (cd.serializedContents == null)
            {
                return new List<MakBaseObject>();
            }
            using (MemoryStream stream = new MemoryStream(cd.serializedContents))
            {
                return (List<MakBaseObject>)new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// MakCD.storeContents calls this while the catalogue is saved, and the list with every
        /// object below it goes into one byte array.
        /// </summary>
        internal static byte[] Serialize(List<MakBaseObject> contents)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, contents);
                return stream.ToArray();
            }
        }
    }
}
