using System.IO;

namespace OpenNETCF.IO
{
	/// <summary>
	/// These values match the Win32 FILE_NOTIFY_CHANGE flags. They are single bits and can be
	/// OR-combined.
	/// </summary>
	public enum NotifyFilters
	{
		Attributes              = 0x00000004,
		CreationTime            = 0x00000040,
		DirectoryName           = 0x00000002,
		FileName                = 0x00000001,
		LastAccess              = 0x00000020,
		LastWrite               = 0x00000010,
		Security                = 0x00000100,
		Size                    = 0x00000008,
	}

	public delegate void FileSystemEventHandler(object sender, FileSystemEventArgs e);
	public delegate void RenamedEventHandler(object sender, RenamedEventArgs e);
} // namespace
