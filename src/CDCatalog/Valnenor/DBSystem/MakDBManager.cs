using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valnenor.DBSystem
{
    /// <summary>
    /// Holds the whole catalogue, read from and saved to one file.
    /// </summary>
    public class MakDBManager
    {
        private string fileName;

        /// <summary>
        /// Its children are the catalogue's categories and discs.
        /// </summary>
        public MakBaseObject Root { get; private set; }

        /// <summary>
        /// Opens the catalogue in the given file; a file that does not exist yet gives an empty
        /// catalogue.
        /// </summary>
        public MakDBManager(string fileName)
        {
            this.fileName = fileName;
            if (File.Exists(fileName))
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    Root = (MakBaseObject)new BinaryFormatter().Deserialize(stream);
                }
            }
            else
            {
                Root = new MakCategory();
            }
        }

        public void Save()
        {
            using (FileStream stream = File.Create(fileName))
            {
                new BinaryFormatter().Serialize(stream, Root);
            }
        }
    }
}
