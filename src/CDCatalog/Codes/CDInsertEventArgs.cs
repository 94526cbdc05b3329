/*
 * Carries the properties of a logical disk as plain strings, from where the disk is read to where
 * a new CD record is created. It holds no logic and does not derive from EventArgs. Being
 * serializable, it can be copied across serialization boundaries.
 */
namespace CDCatalog.Codes
{
	/// <summary>
	/// Helper class to pass event arguments including data for new CD created by win32_logicaldisk
	/// </summary>
	[System.Serializable]
	public class CDInsertEventArgs
	{
		private string _VolumeName="";
		private string _Caption="";
		private string _Description="";
		private string _DeviceID="";
		private string _FileSystem="";
		/// <summary>
		/// FreeSpace defaults to "0" while Size defaults to an empty string, so code that parses
		/// these values sees a number only for FreeSpace when nothing was set.
		/// </summary>
		private string _FreeSpace="0";
		private string _Name="";
		private string _Size="";
		private string _VolumeSerialNumber="";

		#region Properties
		public string VolumeName
		{
			get
			{
				return _VolumeName;
			}
			set
			{
				_VolumeName = value;
			}
		}
		public string Caption
		{
			get
			{
				return _Caption;
			}
			set
			{
				_Caption = value;
			}
		}
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}
		public string DeviceID
		{
			get
			{
				return _DeviceID;
			}
			set
			{
				_DeviceID = value;
			}
		}
		public string FileSystem
		{
			get
			{
				return _FileSystem;
			}
			set
			{
				_FileSystem = value;
			}
		}
		public string FreeSpace
		{
			get
			{
				return _FreeSpace;
			}
			set
			{
				_FreeSpace = value;
			}
		}
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}
		public string Size
		{
			get
			{
				return _Size;
			}
			set
			{
				_Size = value;
			}
		}
		public string VolumeSerialNumber
		{
			get
			{
				return _VolumeSerialNumber;
			}
			set
			{
				_VolumeSerialNumber = value;
			}
		}
		#endregion

		public CDInsertEventArgs()
		{
		}
	}
}
