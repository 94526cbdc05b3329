/*
 * A Folder node marked as a file, with isFolders set to "0" and TreeNodeType.File.
 */
using System.Data.OleDb;

namespace CDCatalog.Codes
{
	internal class File:Folder
	{
		public File(OleDbConnection conn):base(conn)
		{
			this.conn = conn;
			isFolders="0";
		}
		public override TreeNodeType NodeType
		{
			get
			{
				return TreeNodeType.File;
			}
		}
	}
}
