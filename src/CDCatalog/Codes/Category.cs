/*
 * Represents one catalogue category as a tree node backed by the tblCategory table. TreeID and
 * TreeLabel are aliases for CategoryID and CategoryName. update() inserts when the record is new
 * and otherwise renames the existing row.
 */
using System;
using System.Data.OleDb;

namespace CDCatalog.Codes
{
	public class Category : TreeBase
	{
		private string strCategoryName = "";
		private int lngCategoryID = -1;

		public Category(OleDbConnection conn)
		{
			this.conn = conn;
		}

		#region Properties

		public string CategoryName
		{
			get
			{
				return strCategoryName;
			}
			set
			{
				strCategoryName = value;
			}
		}
		public int CategoryID
		{
			get
			{
				return lngCategoryID;
			}
			set
			{
				lngCategoryID = value;
			}
		}
		public override int TreeID
		{
			get
			{
				return lngCategoryID;
			}
			set
			{
				lngCategoryID = value;
			}
		}
		public override string TreeLabel
		{
			get
			{
				return strCategoryName;
			}
			set
			{
				strCategoryName = value;
			}
		}
		public override TreeNodeType NodeType
		{
			get
			{
				return TreeNodeType.Catalog;
			}
		}

		#endregion

		#region Methods
		public override void delete()
		{
			OleDbCommand cmd=new OleDbCommand("Delete from tblCategory where lngCategoryID=" + lngCategoryID.ToString(),conn);
			cmd.ExecuteNonQuery();
			cmd=null;
		}

		public override void insert()
		{
			// The name is written as an SQL literal with its single quotes doubled.
			OleDbCommand cmd=new OleDbCommand("Insert into tblCategory (strCategoryName) values('" + strCategoryName.Replace("'","''") + "')",conn);
			cmd.ExecuteNonQuery();
			// Reuses the command on the same connection, so @@IDENTITY returns the key generated
			// by this insert.
			cmd.CommandText="Select @@IDENTITY";
			lngCategoryID=Convert.ToInt32(cmd.ExecuteScalar());
			cmd=null;
		}

		public override void update()
		{
			// isNew comes from TreeBase; new categories go through insert() so that they receive a
			// key.
			if (isNew)
			{
				insert();
				return;
			}
			OleDbCommand cmd=new OleDbCommand("Update tblCategory set strCategoryName='" + strCategoryName.Replace("'","''") + "' where lngCategoryID=" + lngCategoryID.ToString(),conn);
			cmd.ExecuteNonQuery();
			cmd=null;
		}
		#endregion
	}
}
