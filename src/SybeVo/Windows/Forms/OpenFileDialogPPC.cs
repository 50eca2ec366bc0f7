/*
 * Adds two things to the base open-file dialog: a context menu on FolderList and a file watcher
 * that refreshes the list. The four menu items are wired to base handlers, and new folder, delete
 * and rename are overridden here to choose the row selected afterwards. The watcher is switched on
 * at each activation and is switched off and disposed when a close is not cancelled. Its created,
 * deleted and renamed events call UpdateFolderList at most once per 500 ms.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using OpenNETCF.IO;

namespace SybeVo.Windows.Forms
{
	/// <summary>
	///  オープンファイルダイアログを指定します。
	/// </summary>
	public sealed class OpenFileDialogPPC : OpenFileDialog
	{
		/// <summary>
		/// Context menu attached to FolderList. Reload goes to the base handler and the other three
		/// items go to the overrides below.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem ContextMenuNewFolder;
		private System.Windows.Forms.MenuItem ContextMenuReload;
		private System.Windows.Forms.MenuItem ContextMenuDelete;
		private System.Windows.Forms.MenuItem ContextMenuRename;

		/// <summary>
		/// デザイナで使用した変数
		/// </summary>
		protected override void InitializeComponent()
		{
			//
			// Windows Form デザイナ サポートに必要です。
			//
			base.InitializeComponent();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.ContextMenuNewFolder = new System.Windows.Forms.MenuItem();
			this.ContextMenuReload = new System.Windows.Forms.MenuItem();
			this.ContextMenuDelete = new System.Windows.Forms.MenuItem();
			this.ContextMenuRename = new System.Windows.Forms.MenuItem();
			// 
			// FolderList
			// 
			this.FolderList.ContextMenu = this.contextMenu1;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.ContextMenuNewFolder);
			this.contextMenu1.MenuItems.Add(this.ContextMenuReload);
			this.contextMenu1.MenuItems.Add(this.ContextMenuDelete);
			this.contextMenu1.MenuItems.Add(this.ContextMenuRename);
			// 
			// ContextMenuNewFolder
			// 
			this.ContextMenuNewFolder.Text = ls.NewFolder;
			this.ContextMenuNewFolder.Click += new System.EventHandler(this.MenuNewFolder_Click);
			// 
			// ContextMenuReload
			// 
			this.ContextMenuReload.Text = ls.Refresh;
			this.ContextMenuReload.Click += new System.EventHandler(this.MenuReload_Click);
			// 
			// ContextMenuDelete
			// 
			this.ContextMenuDelete.Text = ls.Delete;
			this.ContextMenuDelete.Click += new System.EventHandler(this.MenuDelete_Click);
			// 
			// ContextMenuRename
			// 
			this.ContextMenuRename.Text = ls.Rename;
			this.ContextMenuRename.Click += new System.EventHandler(this.MenuRename_Click);
		}


		private FileSystemWatcher watcher = new FileSystemWatcher();	// ファイルの監視
		private int FileSystemWatcher_AutoUpdateInterval = 500;			// 自動更新の更新タイミング(ms)
		private int FileSystemWatcher_AutoUpdateTimer = Environment.TickCount;		// 自動更新タイマー

		/// <summary>オープンファイルダイアログを生成します</summary>
		public OpenFileDialogPPC()
		{
			// Only file and folder names are watched, subfolders included, so a change to a file's
			// contents raises no event.
			watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
			//監視するファイル名用フィルタ を指定する
			watcher.Filter = string.Empty;
			//pathで指定されたディレクトリのサブディレクトリを監視するを指定する
			watcher.IncludeSubdirectories = true;
			// イベントハンドラの追加
			watcher.Created += new FileSystemEventHandler(this.OnChanged);
			watcher.Deleted += new FileSystemEventHandler(this.OnChanged);
			watcher.Renamed += new RenamedEventHandler(this.OnRenamed);
		}

		private void OnChanged(object source, FileSystemEventArgs e)
		{
			// With the last refresh at tick 10000, an event at 10300 is dropped (300 is not over
			// 500), while one at 10600 refreshes and restarts the count. The timer starts at
			// construction, so events in the first 500 ms are dropped too.
			if (Environment.TickCount - this.FileSystemWatcher_AutoUpdateTimer > this.FileSystemWatcher_AutoUpdateInterval)
			{
				// The watcher raises this on the thread that switched it on, the form's thread.
				this.UpdateFolderList();
				this.FileSystemWatcher_AutoUpdateTimer = Environment.TickCount;
			}
		}

		private void OnRenamed(object source, RenamedEventArgs e)
		{
			if (Environment.TickCount - this.FileSystemWatcher_AutoUpdateTimer > this.FileSystemWatcher_AutoUpdateInterval)
			{
				this.UpdateFolderList();
				this.FileSystemWatcher_AutoUpdateTimer = Environment.TickCount;
			}
		}

		/// <summary>Form Activatedイベント</summary>
		protected override void Form_Activated(object sender, EventArgs e)
		{
			// 監視の開始
			this.watcher.EnableRaisingEvents = true;	
			base.Form_Activated(sender, e);
		}

		/// <summary>Form_Closingイベント</summary>
		protected override void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The base closing logic runs first; when it sets e.Cancel the dialog stays open and
			// goes on watching.
			base.Form_Closing(sender, e);
			if (e.Cancel)
				return;

			// 監視の中止
			this.watcher.EnableRaisingEvents = false;
			// Reached only when the close is not cancelled.
			this.watcher.Dispose();
		}

		/// <summary>Form_Closedイベント</summary>
		protected override void Form_Closed(object sender, EventArgs e)
		{
			base.Form_Closed (sender, e);
		}

		/// <summary>新しいフォルダを作成する</summary>
		protected override void MenuNewFolder_Click(object sender, EventArgs e)
		{
			// The folder is made in the current location with the default new-folder name. A
			// result whose Name is just the directory separator is not auto-selected.
			System.IO.DirectoryInfo NewDirectoryName = MakeNewFolder(fs.Location, ls.NewFolder);
			if( !NewDirectoryName.Name.Equals(System.IO.Path.DirectorySeparatorChar.ToString()) )
			{
				AutoSelectFileName = NewDirectoryName.Name;
			}
		}

		/// <summary>選択したファイルを削除する</summary>
		protected override void MenuDelete_Click(object sender, EventArgs e)
		{
			// Acts only when the list truly has focus and the selected row is not the up-folder
			// entry.
			if( !this.FolderList_TrueFocus() )
				return;

			if( this.FolderList_SelectedItem_IsUpFolder() )
				// 親フォルダなら、抜ける
				return;

			// 選択アイテムをバックアップ
			int iBackupIndex = this.FolderList_SelectedIndex;

			// 選択アイテムを取得
			System.IO.FileSystemInfo child;
			// Both cases go through the base FileSystemInfo, so DeleteEntry handles files and
			// folders in one call.
			if( this.FolderList_SelectedItem_IsFile() )
			{
				//  ファイルなら
				child = new System.IO.FileInfo(this.GetSelectedItemPath());
			}
			else
			{
				// フォルダなら
				child = new System.IO.DirectoryInfo(this.GetSelectedItemPath());
			}

			// On success the row before the deleted one is selected, or the first row when the
			// deleted one was first (a folder with no up-folder row, such as the root).
			if( DeleteEntry(ref child) )
			{
				// 終了後はひとつ前のファイルを選択する
				this.AutoSelectFileName = this.FolderList.Items[System.Math.Max(iBackupIndex-1, 0)].SubItems[0].Text;
			}
			else
			{
				// 再度フォーカス
				this.FolderList_SetFocus(iBackupIndex);
			}
		}

		/// <summary>選択したファイル名を変更する</summary>
		protected override void MenuRename_Click(object sender, EventArgs e)
		{
			if( !this.FolderList_TrueFocus() )
				return;

			if( this.FolderList_SelectedItem_IsUpFolder() )
				// 親フォルダなら、抜ける
				return;
			
			// 選択アイテムをバックアップ
			int iBackupIndex = this.FolderList_SelectedIndex;

			// 選択アイテムを取得
			System.IO.FileSystemInfo child;
			if( this.FolderList_SelectedItem_IsFile() )
			{
				// ファイルなら
				child = new System.IO.FileInfo(this.GetSelectedItemPath());
			}
			else
			{
				// フォルダなら
				child = new System.IO.DirectoryInfo(this.GetSelectedItemPath());
			}

			// child is passed by ref, so its Name is read after the call to select the entry under
			// its new name.
			if( RenameEntry(ref child) )
			{
				// 終了後は変更したファイルを選択する
				this.AutoSelectFileName = child.Name;
				this.FolderList_SelectedText = child.Name;
			}
			else
			{
				// 再度フォーカス
				this.FolderList_SetFocus(iBackupIndex);
			}
		}
	}
}
