using System;

namespace OpenNETCF.IO
{
	public class FileSystemEventArgs
	{
		#region メンバ変数
		private string fullPath = "";
		private string name = "";
		#endregion

		#region プロパティ
		/// <summary>
		/// Internal so code in this assembly can change the kind after construction; the
		/// constructor always replaces the All default.
		/// </summary>
		internal WatcherChangeTypes changeType = WatcherChangeTypes.All;
		/// <summary> 
		/// Gets the type of directory event that occurred, such as Changed, Created, or Deleted.
		/// </summary>
		public WatcherChangeTypes ChangeType
		{
			get
			{
				return this.changeType;
			}
		}

		/// <summary> 
		/// Gets the fully qualified path of the affected file or directory.
		/// </summary>
		public string FullPath
		{
			get
			{
				return fullPath;
			}
		}

		/// <summary>
		/// Gets the name of the affected file or directory.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>Initializes a new instance of the FileSystemEventArgs structure.</summary>
		/// <param name="changeType">One of the WatcherChangeTypes values, which represents the kind of change detected in the file system.</param>
		/// <param name="directory">The root directory of the affected file or directory.</param>
		/// <param name="name">The name of the affected file or directory.</param>
		public FileSystemEventArgs(WatcherChangeTypes changeType, string directory, string name)
		{
			this.changeType = changeType;
			this.name = name;
			// Adds the separator only when missing, so "\Temp" and "\Temp\" both give
			// "\Temp\a.txt" for name "a.txt". A null directory throws here.
			if (!directory.EndsWith(@"\"))
			{
				directory = directory + @"\";
			}
			fullPath = directory + name;			
		}
		#endregion
	}



	/// <summary>Provides data for the Renamed event.</summary>
	public class RenamedEventArgs : FileSystemEventArgs
	{
		#region プロパティ
		private string oldFullPath;
		/// <summary>
		/// Gets the previous fully qualified path of the affected file or directory.
		/// </summary>
		public string OldFullPath
		{
			get
			{
				return oldFullPath;
			}
		}

		private string oldName;
		/// <summary>
		/// Gets the previous name of the affected file or directory.
		/// </summary>
		public string OldName
		{
			get
			{
				return oldName;
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>Initializes a new instance of the RenamedEventArgs structure.</summary>
		/// <param name="changeType">One of the WatcherChangeTypes values, which represents the kind of change detected in the file system.</param>
		/// <param name="directory">The root directory of the affected file or directory.</param>
		/// <param name="name">The name of the affected file or directory.</param>
		/// <param name="oldName">The old name of the affected file or directory.</param>
		public RenamedEventArgs(WatcherChangeTypes changeType, string directory, string name, string oldName) : base(changeType, directory, name)
		{
			// The old path uses the same directory as the new one, so a rename is described within
			// one folder: "\Docs" with oldName "a.txt" gives "\Docs\a.txt".
			string oldDirectory = directory.EndsWith(@"\") ? directory : directory + @"\";
			this.oldFullPath = oldDirectory + oldName;
			this.oldName = oldName;
		}
		#endregion
	}
}
