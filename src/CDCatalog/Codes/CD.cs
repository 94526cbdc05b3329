/*
 * Models one catalogued disc as a tree node stored in the tblCD table through the connection it is
 * given. Size setters turn bytes into kilobytes, and the two display properties scale those
 * kilobytes to MB, GB or TB for showing. The constructor creates a root Folder named "\" that
 * shares the connection and points back to this CD. update() runs insert() for a new record, and
 * insert() then reads back the generated key into CDID.
 */
using System;
using System.Data.OleDb;
using System.Management;

namespace CDCatalog.Codes
{
	public class CD : TreeBase
	{
		/// <summary>
		/// -1 marks a disc that has no database key yet; insert() replaces it with the generated
		/// identity.
		/// </summary>
		private int lngCDID=-1;
		private int lngCategoryID=-1;
		private string strRoot="";
		/// <summary>
		/// Both size fields hold kilobytes, not bytes.
		/// </summary>
		private ulong lngCapacity=0;
		private ulong lngFreeSpace=0;
		private string strSerial="";
		private string strDisplayLabel="";
		private string strVolumeLabel="";
		private string txtDescription="";
		private DateTime dtmRecordCreated=DateTime.Now;
		private string strShelf="";
		private Folder fileSystem;

		#region Properties
		public int CDID
		{
			get
			{
				return lngCDID;
			}
			set
			{
				lngCDID=value;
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
				lngCategoryID=value;
			}
		}
		public string Root
		{
			get
			{
				return strRoot;
			}
			set
			{
				strRoot=value;
			}
		}
		public ulong Capacity
		{
			get
			{
				return lngCapacity;
			}
			set
			{
				// The setter expects bytes, e.g. 700,000,000 becomes 683,593 KB. The getter
				// returns kilobytes, so assigning the getter's value back divides by 1024 a second
				// time.
				lngCapacity=value/1024;
			}
		}
		public ulong FreeSpace
		{
			get
			{
				return lngFreeSpace;
			}
			set
			{
				lngFreeSpace=value/1024;
			}
		}
		public string Serial
		{
			get
			{
				return strSerial;
			}
			set
			{
				strSerial=value;
			}
		}
		public string DisplayLabel
		{
			get
			{
				return strDisplayLabel;
			}
			set
			{
				strDisplayLabel=value;
			}
		}
		public string VolumeLabel
		{
			get
			{
				return strVolumeLabel;
			}
			set
			{
				strVolumeLabel=value;
			}
		}
		public string Description
		{
			get
			{
				return txtDescription;
			}
			set
			{
				txtDescription=value;
			}
		}
		public DateTime Created
		{
			get
			{
				return dtmRecordCreated;
			}
			set
			{
				dtmRecordCreated=value;
			}
		}
		public string Shelf
		{
			get
			{
				return strShelf;
			}
			set
			{
				strShelf=value;
			}
		}

		/// <summary>
		/// Picks the largest unit whose value stays under 1024. For example, 2048 KB gives MB=2,
		/// which is under 1024, so the result is "2.00 MByte(s) (2048 Kbyte(s))" under en-US
		/// formatting.
		/// </summary>
		public string FreeSpaceDisplay
		{
			get
			{
				if (lngFreeSpace < 1024)
				{
					return (lngFreeSpace).ToString() + " Kbyte(s)";
				}
				ulong lngSizeMB=lngFreeSpace/1024;
				double dblInterimSize=0;
				string strSizeDesc=" Mbyte(s)";
				if (lngSizeMB < 1024)
				{
					dblInterimSize=(lngFreeSpace)/1024d;
					strSizeDesc=" MByte(s)";
				}
				else
				{
					// In this branch the result is built from the integer megabyte count, so any
					// part below one megabyte is dropped. For example, 3,145,728 KB gives 3072 MB,
					// which gives "3.00 GByte(s)".
					ulong lngSizeGB=lngSizeMB/1024;
					if (lngSizeGB < 1024)
					{
						dblInterimSize=(lngSizeMB)/1024d;
						strSizeDesc=" GByte(s)";
					}
					else
					{
						dblInterimSize=(lngSizeGB)/1024d;
						strSizeDesc=" TByte(s)";
					}
				}
				return dblInterimSize.ToString("N") + strSizeDesc + " (" + lngFreeSpace.ToString() + " Kbyte(s))";	
			}
		}
		/// <summary>
		/// Same scaling as FreeSpaceDisplay, applied to the capacity in kilobytes.
		/// </summary>
		public string CapacityDisplay
		{
			get
			{
				if (lngCapacity < 1024)
				{
					return (lngCapacity).ToString() + " Kbyte(s)";
				}
				ulong lngSizeMB=lngCapacity/1024;
				double dblInterimSize=0;
				string strSizeDesc=" Mbyte(s)";
				if (lngSizeMB < 1024)
				{
					dblInterimSize=(lngCapacity)/1024d;
					strSizeDesc=" MByte(s)";
				}
				else
				{
					ulong lngSizeGB=lngSizeMB/1024;
					if (lngSizeGB < 1024)
					{
						dblInterimSize=(lngSizeMB)/1024d;
						strSizeDesc=" GByte(s)";
					}
					else
					{
						dblInterimSize=(lngSizeGB)/1024d;
						strSizeDesc=" TByte(s)";
					}
				}
				return dblInterimSize.ToString("N") + strSizeDesc + " (" + lngCapacity.ToString() + " Kbyte(s))";	
			}
		}
		public Folder FileSystem
		{
			get
			{
				return fileSystem;
			}
			set
			{
				fileSystem = value;
			}
		}
		#endregion

		public CD(OleDbConnection conn)
		{
			this.conn=conn;
			// Every CD starts with a root folder that uses the same connection, so its files and
			// folders can be reached through FileSystem.
			fileSystem = new Folder(this.conn);
			fileSystem.Name="\\";
			fileSystem.CD=this;
		}

		#region Methods
		public override string TreeLabel
		{
			get
			{
				return strDisplayLabel;
			}
			set
			{
				strDisplayLabel=value;
			}
		}
		public override int TreeID
		{
			get
			{
				return lngCDID;
			}
			set
			{
				lngCDID=value;
			}
		}
		public override TreeNodeType NodeType
		{
			get
			{
				return TreeNodeType.CD;
			}
		}

		public override void delete()
		{
			// Removes only the tblCD row that matches the current key.
			OleDbCommand cmd=new OleDbCommand("Delete from tblCD where lngCDID=" + lngCDID.ToString(),conn);
			cmd.ExecuteNonQuery();
			cmd=null;
		}

		public override void insert()
		{
			// The numeric columns are written into the SQL text. Each ? is an OleDb positional
			// parameter, so the AddWithValue calls below must stay in the same order as the column
			// list; the parameter names are not used for matching. Created is not written.
			OleDbCommand cmd=new OleDbCommand("Insert into tblCD (lngCategoryID,strRoot,lngCapacity,lngFreeSpace,strSerial,strDisplayLabel,strVolumeLabel,txtDescription,strShelf) values(" + lngCategoryID.ToString() + ",?, " + lngCapacity.ToString() + ", " + lngFreeSpace.ToString() + ",?,?,?,?,?)",conn);
			cmd.Parameters.AddWithValue("@strRoot", strRoot ?? "");
			cmd.Parameters.AddWithValue("@strSerial", strSerial ?? "");
			cmd.Parameters.AddWithValue("@strDisplayLabel", strDisplayLabel ?? "");
			cmd.Parameters.AddWithValue("@strVolumeLabel", strVolumeLabel ?? "");
			cmd.Parameters.AddWithValue("@txtDescription", txtDescription ?? "");
			cmd.Parameters.AddWithValue("@strShelf", strShelf ?? "");
			cmd.ExecuteNonQuery();
			// The same command and connection are reused to read @@IDENTITY, which returns the key
			// generated on this connection by the insert above.
			cmd.Parameters.Clear();
			cmd.CommandText="Select @@IDENTITY";
			lngCDID=Convert.ToInt32(cmd.ExecuteScalar());
			cmd=null;
		}
		public override void update()
		{
			if (isNew)
			{
				insert();
				return;
			}
			// Writes only the category, display label, description and shelf. Single quotes are
			// doubled so the values fit inside SQL string literals.
			OleDbCommand cmd=new OleDbCommand("update tblCD set lngCategoryID=" + lngCategoryID.ToString() + ", strDisplayLabel='" + strDisplayLabel.ToString().Replace("'","''") + "', txtDescription='" + txtDescription.Replace("'","''") + "', strShelf='" + strShelf.Replace("'","''") + "' where lngCDID=" + lngCDID.ToString(),conn);
			cmd.ExecuteNonQuery();
			cmd=null;
		}
		#endregion
	}
}
