/*
 * Wraps System.IO.FileSystemWatcher and passes on only its created, deleted and renamed
 * notifications, through this class's own events and argument types. The watched directory is
 * fixed when raising is switched on. The synchronization context current at that moment decides
 * which thread later runs the handlers; with no context, they run on the inner watcher's callback
 * thread.
 */
using System.IO;
using System.Threading;

namespace OpenNETCF.IO
{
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

	/// <summary>
	/// Watches a folder for created, deleted and renamed entries. The work is handed on to
	/// System.IO.FileSystemWatcher; an empty Path watches the current directory. The events reach
	/// the handlers on the thread that switched raising on (a form's thread), while it is still on.
	/// </summary>
	public class FileSystemWatcher : System.IDisposable
	{
		/// <summary>
		/// Owned by this object and released in Dispose. The constructor hooks its three events
		/// once, so those hooks stay in place across every later on/off switch.
		/// </summary>
		private System.IO.FileSystemWatcher watcher = new System.IO.FileSystemWatcher();
		private string path = string.Empty;
		private SynchronizationContext context;
		private bool disposed;

		public event FileSystemEventHandler Created;
		public event FileSystemEventHandler Deleted;
		public event RenamedEventHandler Renamed;

		public FileSystemWatcher()
		{
			watcher.Created += new System.IO.FileSystemEventHandler(this.OnChanged);
			watcher.Deleted += new System.IO.FileSystemEventHandler(this.OnChanged);
			watcher.Renamed += new System.IO.RenamedEventHandler(this.OnRenamed);
		}

		public string Path
		{
			get { return path; }
			set { path = (value == null) ? string.Empty : value; }
		}

		public NotifyFilters NotifyFilter
		{
			get { return (NotifyFilters)watcher.NotifyFilter; }
			set { watcher.NotifyFilter = (System.IO.NotifyFilters)value; }
		}

		public string Filter
		{
			get { return watcher.Filter; }
			set { watcher.Filter = value; }
		}

		public bool IncludeSubdirectories
		{
			get { return watcher.IncludeSubdirectories; }
			set { watcher.IncludeSubdirectories = value; }
		}

		public bool EnableRaisingEvents
		{
			get { return watcher.EnableRaisingEvents; }
			set
			{
				// A disposed watcher stays off; switching it again does nothing.
				if (disposed) return;
				if (value)
				{
					// Path is read only here, so a change to Path while raising is on takes effect
					// only after switching off and on again.
					watcher.Path = (path.Length == 0) ? Directory.GetCurrentDirectory() : path;
					// Captured at every switch-on, so switching on from a form's thread makes
					// later events post back to that thread.
					context = SynchronizationContext.Current;
				}
				watcher.EnableRaisingEvents = value;
			}
		}

		private void OnChanged(object sender, System.IO.FileSystemEventArgs e)
		{
			// The directory passed on is the resolved watcher.Path, such as the current directory
			// when Path was empty, not the Path property.
			FileSystemEventArgs args = new FileSystemEventArgs((WatcherChangeTypes)e.ChangeType, watcher.Path, e.Name);
			// Only Created and Deleted are wired to this method, so any change type other than
			// Created is reported through Deleted.
			FileSystemEventHandler handler = (e.ChangeType == System.IO.WatcherChangeTypes.Created) ? Created : Deleted;
			if (handler != null) Raise(delegate { handler(this, args); });
		}

		private void OnRenamed(object sender, System.IO.RenamedEventArgs e)
		{
			RenamedEventArgs args = new RenamedEventArgs(WatcherChangeTypes.Renamed, watcher.Path, e.Name, e.OldName);
			if (Renamed != null) Raise(delegate { Renamed(this, args); });
		}

		private void Raise(SendOrPostCallback raise)
		{
			// Without a captured context, the handler runs at once on the calling thread. With
			// one, it is posted, and EnableRaisingEvents is checked at delivery, so events queued
			// before raising was switched off are dropped.
			if (context == null) raise(null);
			else context.Post(delegate(object state) { if (watcher.EnableRaisingEvents) raise(state); }, null);
		}

		public void Dispose()
		{
			// The flag is set before the inner watcher is disposed, so the EnableRaisingEvents
			// setter ignores every later call.
			disposed = true;
			watcher.Dispose();
		}
	}
} // namespace
