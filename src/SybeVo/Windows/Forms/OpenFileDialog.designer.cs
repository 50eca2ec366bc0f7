using System;

namespace SybeVo.Windows.Forms
{
	/// <summary>
	/// Class for instantiating and accessing an OpenFileDialog.
	/// </summary>
	public class OpenFileDialog : FileDialogBase
	{
		protected System.Collections.Generic.List<string> FilterArray = new System.Collections.Generic.List<string>();
		private string alternativeRootLabel = String.Empty;
		/// <summary>
		/// Gets or sets a value indicating whether the existence check of the selected file is skipped.
		/// </summary>
		public bool CheckFileExists;
		/// <summary>
		/// Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a path that does not exist. 
		/// </summary>
		public bool CheckPathExists = true;
		/// <summary>
		/// Gets or sets a string containing the file name selected in the file dialog box. 
		/// </summary>
		private string fileName = String.Empty;
		private string filter = String.Empty;
		private int filterIndex = 1;
		private string initialDirectory = String.Empty;
		/// <summary>
		/// フォルダ情報を読み込むかどうか
		/// </summary>
		public bool ReadFolder = true;
		/// <summary>
		/// ファイル情報を読み込むかどうか
		/// </summary>
		public bool ReadFileIcon = true;

		// ダイアログ制御用

		protected string AutoSelectFileName = string.Empty;
		protected string AutoSelectFolderName = String.Empty;
		private string temporaryFileName = string.Empty;

		/// <summary>
		/// 初期ディレクトリをルートフォルダとして扱うかどうか
		/// </summary>
		public bool InitialDirectoryAsRoot;

		// コンストラクタ

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpenFileDialog()
		{
			MenuAction.Text = ls.Open;
			SetForm();
		}

		#region プロパティ（コントロール操作）
		/// <summary>
		/// ファイル/フォルダリストにおけるアイテムがどのようにしていかされるかを取得または設定します
		/// </summary>
		public System.Windows.Forms.ItemActivation Activation
		{
			get { return this.FolderList.Activation; }
			set { this.FolderList.Activation = value; }
		}
		/// <summary>
		/// ルートフォルダの表示名の代わりに使うラベル文字列を取得または設定します。
		/// </summary>
		public string AlternativeRootLabel
		{
			get { return alternativeRootLabel; }
			set 
			{
				if(value == null) { value = string.Empty; }
				value = value.Replace(System.IO.Path.DirectorySeparatorChar.ToString(), string.Empty);
				alternativeRootLabel = value;
			}
		}
		public bool FastSearch
		{
			get { return fs.FastSearch; }
			set { this.fs.FastSearch = value; }
		}
		/// <summary>
		/// Gets or sets a string containing the file name selected in the file dialog box. 
		/// </summary>
		public string FileName
		{
			get { return this.fileName; }
			set { this.fileName = value; }
		}
		/// <summary>
		/// Gets or sets the current file name filter string, which determines the choices that appear in the "Files of type" or "Save as file type" box in the dialog box.
		/// </summary>
		public string Filter
		{
			get { return filter; }
			set 
			{
				string[] arr = value.Split('|');
				if(arr.Length % 2 != 0) { throw new ArgumentException("Invalid Filter");	}

				// 拡張子と説明文を分離
				this.FilterArray.Clear();
				this.FileTypeSelector.Items.Clear();
				for(int i=0; i<arr.Length; i+=2)
				{
					this.FilterArray.Add(arr[i+1]);
					this.FileTypeSelector.Items.Add(arr[i]);
				}
				this.filter = value;
			}
		}
		/// <summary>
		/// Gets or sets the index of the filter currently selected in the file dialog box. 
		/// </summary>
		public int FilterIndex
		{
			get { return filterIndex; }
			set 
			{
				if(value < 2) { value = 1; }
				if(FilterArray.Count < value) { throw new ArgumentException("Invalid FilterIndex"); }
				filterIndex = value;
			}
		}
		/// <summary>
		/// 選択した項目の強調表示を行に沿った全範囲に行うかどうかを取得または設定します。
		/// </summary>
		public bool FullRowSelect
		{
			get { return this.FolderList.FullRowSelect; }
			set { this.FolderList.FullRowSelect = value; }
		}
		/// <summary>
		/// Gets or sets the initial directory displayed by the file dialog box. 
		/// </summary>
		public string InitialDirectory
		{
			get { return this.initialDirectory; }
			set { this.initialDirectory = value; }
		}
		/// <summary>
		/// 仮ファイル名を取得.一時的に保存するための変数
		/// </summary>
		protected string TemporaryFileName
		{
			get { return this.temporaryFileName; }
			set 
			{
				// 無効な文字をチェック
				foreach(char invalidChar in InvalidFileNameChars)
				{
					if(-1 < value.IndexOf(invalidChar))
					{
						FileNameDisplay.Text = FileNameDisplay.Text.Replace(invalidChar.ToString(), string.Empty);
						FileNameDisplay.Focus();
						FileNameDisplay.SelectionStart = FileNameDisplay.Text.Length;
						System.Windows.Forms.MessageBox.Show(ls.Message_WaringInvalidFileNameChar);
						return;
					}
				}
				temporaryFileName = value;
				FileNameDisplay.Text = temporaryFileName;
			}
		}
		#endregion

		#region デザイナーにより生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			this.FileNameLabel = new System.Windows.Forms.Label();
			this.FileTypeLabel = new System.Windows.Forms.Label();
			this.FileNameDisplay = new System.Windows.Forms.TextBox();
			this.FolderNameDisplay = new System.Windows.Forms.Label();
			this.FolderList = new System.Windows.Forms.ListView();
			this.FileTypeSelector = new System.Windows.Forms.ComboBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.MenuLink = new System.Windows.Forms.MenuItem();
			this.MenuLink_MyDocuments = new System.Windows.Forms.MenuItem();
			this.MenuLink_StartUp = new System.Windows.Forms.MenuItem();
			this.MenuLink_Programs = new System.Windows.Forms.MenuItem();
			this.MenuLink_Favorites = new System.Windows.Forms.MenuItem();
			this.MenuLink_Fonts = new System.Windows.Forms.MenuItem();
			this.MenuLink_StartMenu = new System.Windows.Forms.MenuItem();
			this.MenuLink_Root = new System.Windows.Forms.MenuItem();
			this.MenuUpFolder = new System.Windows.Forms.MenuItem();
			this.MenuMenu = new System.Windows.Forms.MenuItem();
			this.MenuNewFolder = new System.Windows.Forms.MenuItem();
			this.MenuSeparator1 = new System.Windows.Forms.MenuItem();
			this.MenuReload = new System.Windows.Forms.MenuItem();
			this.MenuSeparator2 = new System.Windows.Forms.MenuItem();
			this.MenuDelete = new System.Windows.Forms.MenuItem();
			this.MenuRename = new System.Windows.Forms.MenuItem();
			this.MenuSeparator3 = new System.Windows.Forms.MenuItem();
			this.MenuView = new System.Windows.Forms.MenuItem();
			this.MenuDetails = new System.Windows.Forms.MenuItem();
			this.MenuSmallIcon = new System.Windows.Forms.MenuItem();
			this.MenuSeparator4 = new System.Windows.Forms.MenuItem();
			this.MenuAction = new System.Windows.Forms.MenuItem();
			this.MenuCancel = new System.Windows.Forms.MenuItem();
			// ***
			// FormMain
			// ***
			this.FileTypeSelector.Parent = this;
			this.FolderList.Parent = this;
			this.FolderNameDisplay.Parent = this;
			this.FileNameDisplay.Parent = this;
			this.FileTypeLabel.Parent = this;
			this.FileNameLabel.Parent = this;
			// ***
			// FileNameLabel
			// ***
			this.FileNameLabel.Text = ls.ColHeader_Name;
			this.FileNameLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
			this.FileNameLabel.Bounds = new System.Drawing.Rectangle(5, 5, 48, 20);
			// ***
			// FileNameDisplay
			// ***
			this.FileNameDisplay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileNameDisplay_KeyDown);
			this.FileNameDisplay.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FileNameDisplay_KeyUp);
			this.FileNameDisplay.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
			this.FileNameDisplay.Bounds = new System.Drawing.Rectangle(59, 4, 178, 21);
			// ***
			// FileTypeLabel
			// ***
			this.FileTypeLabel.Text = ls.ColHeader_Type;
			this.FileTypeLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
			this.FileTypeLabel.Bounds = new System.Drawing.Rectangle(5, 32, 48, 20);
			// ***
			// FolderList
			// ***
			// カラムヘッダー
			this.FolderList.Columns.Add(new ColHeader(ls.ColHeader_Name, 160, System.Windows.Forms.HorizontalAlignment.Left, true));
			this.FolderList.Columns.Add(new ColHeader(ls.ColHeader_Size, 60, System.Windows.Forms.HorizontalAlignment.Right, true));
			this.FolderList.Columns.Add(new ColHeader(ls.ColHeader_Type, -2, System.Windows.Forms.HorizontalAlignment.Left, true));
			this.FolderList.Columns.Add(new ColHeader(ls.ColHeader_Modified, -2, System.Windows.Forms.HorizontalAlignment.Left, true));
			// 隠しカラムヘッダー(サイズのソートのため)
			this.FolderList.Columns.Add(new ColHeader("Dummy Size", 0, System.Windows.Forms.HorizontalAlignment.Left, true));
			this.FolderList.View = System.Windows.Forms.View.Details;
			this.FolderList.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.FolderList.FullRowSelect = false;
			this.FolderList.ItemActivate += new System.EventHandler(this.FolderList_ItemActivate);
			this.FolderList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FolderList_ColumnClick);
			this.FolderList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FolderList_KeyDown);
			this.FolderList.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
			this.FolderList.Bounds = new System.Drawing.Rectangle(0, 84, 240, 184);
			// ***
			// FolderNameDisplay
			// ***
			this.FolderNameDisplay.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
			this.FolderNameDisplay.Bounds = new System.Drawing.Rectangle(5, 59, 227, 20);
			//***
			//FileTypeSelector
			//***
			this.FileTypeSelector.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
			this.FileTypeSelector.Bounds = new System.Drawing.Rectangle(59, 31, 178, 21);
			this.FileTypeSelector.SelectedIndexChanged += new System.EventHandler(this.FileTypeSelector_SelectedIndexChanged);

			// ***
			// mainMenu1
			// ***
			this.mainMenu1.MenuItems.Add(this.MenuUpFolder);
			this.mainMenu1.MenuItems.Add(this.MenuMenu);
			// ***
			// MenuUpFolder
			// ***
			this.MenuUpFolder.Text = ls.Up;
			this.MenuUpFolder.Click += new System.EventHandler(this.MenuUpFolder_Click);
			// ***
			// MenuMenu
			// ***
			this.MenuMenu.Text = ls.Menu;
			this.MenuMenu.MenuItems.Add(this.MenuLink);
			this.MenuMenu.MenuItems.Add(this.MenuNewFolder);
			this.MenuMenu.MenuItems.Add(this.MenuSeparator1);
			this.MenuMenu.MenuItems.Add(this.MenuReload);
			this.MenuMenu.MenuItems.Add(this.MenuSeparator2);
			this.MenuMenu.MenuItems.Add(this.MenuDelete);
			this.MenuMenu.MenuItems.Add(this.MenuRename);
			this.MenuMenu.MenuItems.Add(this.MenuSeparator3);
			this.MenuMenu.MenuItems.Add(this.MenuView);
			this.MenuMenu.MenuItems.Add(this.MenuSeparator4);
			this.MenuMenu.MenuItems.Add(this.MenuAction);
			this.MenuMenu.MenuItems.Add(this.MenuCancel);
			// ***
			// MenuLink
			// ***
			this.MenuLink.MenuItems.Add(this.MenuLink_MyDocuments);
			this.MenuLink.MenuItems.Add(this.MenuLink_Root);
			this.MenuLink.MenuItems.Add(this.MenuLink_Favorites);
			this.MenuLink.MenuItems.Add(this.MenuLink_Fonts);
			this.MenuLink.MenuItems.Add(this.MenuLink_StartUp);
			this.MenuLink.MenuItems.Add(this.MenuLink_Programs);
			this.MenuLink.MenuItems.Add(this.MenuLink_StartMenu);
			this.MenuLink.Text = ls.FileType_Folder;
			// ***
			// MenuLink_MyDocuments
			// ***
			this.MenuLink_MyDocuments.Text = ls.PathName_MyDocuments;
			this.MenuLink_MyDocuments.Click += new System.EventHandler(this.MenuLink_MyDocuments_Click);
			// ***
			// MenuLink_StartUp
			// ***
			this.MenuLink_StartUp.Text = ls.PathName_StartUp;
			this.MenuLink_StartUp.Click += new System.EventHandler(this.MenuLink_StartUp_Click);
			// ***
			// MenuLink_Programs
			// ***
			this.MenuLink_Programs.Text = ls.PathName_Programs;
			this.MenuLink_Programs.Click += new System.EventHandler(this.MenuLink_Programs_Click);
			// ***
			// MenuLink_Favorites
			// ***
			this.MenuLink_Favorites.Text = ls.PathName_Favorites;
			this.MenuLink_Favorites.Click += new System.EventHandler(this.MenuLink_Favorites_Click);
			// ***
			// MenuLink_Fonts
			// ***
			this.MenuLink_Fonts.Text = ls.PathName_Fonts;
			this.MenuLink_Fonts.Click += new System.EventHandler(this.MenuLink_Fonts_Click);
			// ***
			// MenuLink_StartMenu
			// ***
			this.MenuLink_StartMenu.Text = ls.PathName_StartMenu;
			this.MenuLink_StartMenu.Click += new System.EventHandler(this.MenuLink_StartMenu_Click);
			// ***
			// MenuLink_Root
			// ***
			this.MenuLink_Root.Text = ls.PathName_Root;
			this.MenuLink_Root.Click += new System.EventHandler(this.MenuLink_Root_Click);
			// ***
			// MenuNewFolder
			// ***
			this.MenuNewFolder.Text = ls.NewFolder;
			this.MenuNewFolder.Click += new System.EventHandler(this.MenuNewFolder_Click);
			// ***
			// MenuSeparator1
			// ***
			this.MenuSeparator1.Text = "-";
			// ***
			// MenuReload
			// ***
			this.MenuReload.Text = ls.Refresh;
			this.MenuReload.Click += new System.EventHandler(this.MenuReload_Click);
			// ***
			// MenuSeparator2
			// ***
			this.MenuSeparator2.Text = "-";
			// ***
			// MenuDelete
			// ***
			this.MenuDelete.Text = ls.Delete;
			this.MenuDelete.Click += new System.EventHandler(this.MenuDelete_Click);
			// ***
			// MenuRename
			// ***
			this.MenuRename.Text = ls.Rename;
			this.MenuRename.Click += new System.EventHandler(this.MenuRename_Click);
			// ***
			// MenuSeparator3
			// ***
			this.MenuSeparator3.Text = "-";
			// ***
			// MenuView
			// ***
			this.MenuView.MenuItems.Add(this.MenuDetails);
			this.MenuView.MenuItems.Add(this.MenuSmallIcon);
			this.MenuView.Text = ls.View;
			// ***
			// MenuDetails
			// ***
			this.MenuDetails.Text = ls.Details;
			this.MenuDetails.Click += new System.EventHandler(this.MenuDetails_Click);
			// ***
			// MenuSmallIcon
			// ***
			this.MenuSmallIcon.Text = ls.SmallIcons;
			this.MenuSmallIcon.Click += new System.EventHandler(this.MenuSmallIcon_Click);
			// ***
			// MenuSeparator4
			// ***
			this.MenuSeparator4.Text = "-";
			// ***
			// MenuAction
			// ***
			this.MenuAction.Click += new System.EventHandler(this.MenuAction_Click);
			// ***
			// MenuCancel
			// ***
			this.MenuCancel.Text = ls.Cancel;
			this.MenuCancel.Click += new System.EventHandler(this.MenuCancel_Click);
			// ***
			// FormMain
			// ***
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Menu = this.mainMenu1;
			this.Text = ls.Open;
			this.Activated += new System.EventHandler(this.Form_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.GotFocus += new System.EventHandler(this.Form_GotFocus);
		}
		private System.Windows.Forms.Label FileNameLabel;
		private System.Windows.Forms.Label FileTypeLabel;
		protected System.Windows.Forms.TextBox FileNameDisplay;
		private System.Windows.Forms.Label FolderNameDisplay;
		protected System.Windows.Forms.ListView FolderList;
		protected System.Windows.Forms.ComboBox FileTypeSelector;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem MenuLink;
		private System.Windows.Forms.MenuItem MenuLink_MyDocuments;
		private System.Windows.Forms.MenuItem MenuLink_StartUp;
		private System.Windows.Forms.MenuItem MenuLink_Programs;
		private System.Windows.Forms.MenuItem MenuLink_Favorites;
		private System.Windows.Forms.MenuItem MenuLink_Fonts;
		private System.Windows.Forms.MenuItem MenuLink_StartMenu;
		private System.Windows.Forms.MenuItem MenuLink_Root;
		private System.Windows.Forms.MenuItem MenuUpFolder;
		private System.Windows.Forms.MenuItem MenuMenu;
		private System.Windows.Forms.MenuItem MenuNewFolder;
		private System.Windows.Forms.MenuItem MenuSeparator1;
		private System.Windows.Forms.MenuItem MenuReload;
		private System.Windows.Forms.MenuItem MenuSeparator2;
		private System.Windows.Forms.MenuItem MenuDelete;
		private System.Windows.Forms.MenuItem MenuRename;
		private System.Windows.Forms.MenuItem MenuSeparator3;
		private System.Windows.Forms.MenuItem MenuView;
		private System.Windows.Forms.MenuItem MenuDetails;
		private System.Windows.Forms.MenuItem MenuSmallIcon;
		private System.Windows.Forms.MenuItem MenuSeparator4;
		protected System.Windows.Forms.MenuItem MenuAction;
		private System.Windows.Forms.MenuItem MenuCancel;
		#endregion

		#region イベントハンドラー（フォーム操作）
		protected virtual void Form_Activated(object sender, System.EventArgs e)
		{
			this.Activated -= new System.EventHandler(this.Form_Activated);
			this.Resize +=new System.EventHandler(Form_Resize);
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			this.Refresh();
			this.FileNameLabel.Font = this.Font;
			this.FileNameDisplay.Font = this.Font;
			this.FileTypeLabel.Font = this.Font;
			this.FolderList.Font = this.Font;
			this.FolderNameDisplay.Font = this.Font;
			this.FileTypeSelector.Font = this.Font;
			
			// 受け取った文字列から情報を取得
			this.FileName = System.IO.Path.GetFileName(this.FileName);
			this.AutoSelectFileName = this.FileName;
			this.TemporaryFileName = this.FileName;
			if(this.InitialDirectoryAsRoot) { this.fs.RootFolderPath = this.InitialDirectory; }
			// ロケーションの設定と失敗した時の処理
			try										{ this.fs.Location = this.InitialDirectory; }
			catch {
				if(this.InitialDirectoryAsRoot) 
				{ 
				System.Windows.Forms.MessageBox.Show(String.Format(this.ls.Message_WarningPathNotFound,this.initialDirectory));
				this.DialogResult = System.Windows.Forms.DialogResult.Abort;
				this.Close();
				return;
				}
			}
			this.FolderList.SmallImageList = this.SmallIconImage;
			this.GetSystemIcon();
			if(this.FilterArray.Count < 1)
			{
				this.Filter = ls.Ext_AllFiles;
			}
			this.FileTypeSelector.SelectedIndex = this.FilterIndex-1;
			this.UpdateFolderList();
		}
		protected virtual void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closeするときに変なタイミングで呼ばれるのを処理している
			if(System.Windows.Forms.Cursor.Current != System.Windows.Forms.Cursors.Default)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			if(this.DialogResult == System.Windows.Forms.DialogResult.OK|| 
				this.DialogResult == System.Windows.Forms.DialogResult.None)
			{
				// ファイル名がないなら抜ける
				if("".Equals(this.TemporaryFileName))
				{
					FileNameDisplay.Focus();
					e.Cancel = true;
					return;
				}
				// フルパスを作成し、ファイルチェック
				string path = System.IO.Path.Combine(fs.Location, this.TemporaryFileName);
				if(!this.FileCheck( path ))
				{
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					e.Cancel = true;
					return;
				}
				this.FileName = path;
				return;
			}
			switch(this.DialogResult)
			{
				case System.Windows.Forms.DialogResult.Cancel:
					FileName = "";
					break;
				case System.Windows.Forms.DialogResult.Abort:
					FileName = "";
					break;
				default:
					e.Cancel = true;
					break;
			}
		}
		protected virtual bool FileCheck(string filePath)
		{
			if("".Equals(TemporaryFileName)) { return false; }
			if(CheckFileExists) { return true; }
			if(!System.IO.File.Exists(filePath))
			{
				System.Windows.Forms.MessageBox.Show(
					String.Format(ls.Message_WarningPathNotFound, System.IO.Path.GetFileName(filePath )));
				UpdateFolderList();
				FileNameDisplay.Focus();
				FileNameDisplay.SelectAll();
				return false;
			}
			return true;
		}
		protected void Form_GotFocus(object sender, System.EventArgs e)
		{
			FolderList.Focus();
		}
		protected void Form_Resize(object sender, System.EventArgs e)
		{
			SetForm();
		}
		protected void SetForm()
		{
			// ファイル/フォルダリストの注目位置を制御
			FolderList_SetAutoFocus();
			// フォーム情報
			int cWidth, cHeight;
			cWidth = this.ClientSize.Width;
			cHeight = this.ClientSize.Height;
			// 各パーツの再配置
			FileNameDisplay.Size = new System.Drawing.Size( cWidth - FileNameDisplay.Left - FileTypeLabel.Left, FileNameDisplay.Height);
			FileTypeSelector.Size = new System.Drawing.Size( cWidth - FileTypeSelector.Left - FileTypeLabel.Left, FileTypeSelector.Height);
			FolderNameDisplay.Size = new System.Drawing.Size( cWidth - FolderNameDisplay.Left - FolderNameDisplay.Left, FolderNameDisplay.Height);
			FolderList.Size = new System.Drawing.Size(cWidth, cHeight-FolderList.Top);
		}
		#endregion

		#region イベントハンドラー（フォルダ/ファイル選択操作）
		protected virtual void FileTypeSelector_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// マスク文字列
			fs.FileSearchPattern = this.FilterArray[FileTypeSelector.SelectedIndex];
			UpdateFolderList();
		}
		#endregion
		#region イベントハンドラー（メニュー操作）
		protected void MenuUpFolder_Click(object sender, System.EventArgs e)
		{
			UpFolder();
		}
		protected virtual void MenuAction_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		protected void MenuCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void MenuLink_MyDocuments_Click(object sender, System.EventArgs e)
		{
			LocationChange(GetFolderInfo.FileDialog.SHFolderInfo.GetSpecialFolderPath(GetFolderInfo.FileDialog.SHFolderInfo.SpecialFolderType.Personal), false);
			UpdateFolderList();
		}
		private void MenuLink_StartUp_Click(object sender, System.EventArgs e)
		{
			LocationChange(GetFolderInfo.FileDialog.SHFolderInfo.GetSpecialFolderPath(GetFolderInfo.FileDialog.SHFolderInfo.SpecialFolderType.Startup), false);
			UpdateFolderList();
		}
		private void MenuLink_Programs_Click(object sender, System.EventArgs e)
		{
			LocationChange(GetFolderInfo.FileDialog.SHFolderInfo.GetSpecialFolderPath(GetFolderInfo.FileDialog.SHFolderInfo.SpecialFolderType.Programs), false);
			UpdateFolderList();
		}
		private void MenuLink_Favorites_Click(object sender, System.EventArgs e)
		{
			LocationChange(GetFolderInfo.FileDialog.SHFolderInfo.GetSpecialFolderPath(GetFolderInfo.FileDialog.SHFolderInfo.SpecialFolderType.Favorites), false);
			UpdateFolderList();
		}
		private void MenuLink_Fonts_Click(object sender, System.EventArgs e)
		{
			LocationChange(GetFolderInfo.FileDialog.SHFolderInfo.GetSpecialFolderPath(GetFolderInfo.FileDialog.SHFolderInfo.SpecialFolderType.Fonts), false);
			UpdateFolderList();
		}
		private void MenuLink_StartMenu_Click(object sender, System.EventArgs e)
		{
			LocationChange(GetFolderInfo.FileDialog.SHFolderInfo.GetSpecialFolderPath(GetFolderInfo.FileDialog.SHFolderInfo.SpecialFolderType.StartMenu), false);
			UpdateFolderList();
		}
		private void MenuLink_Root_Click(object sender, System.EventArgs e)
		{
			this.LocationChange("\\", false);
			UpdateFolderList();
		}
		protected virtual void MenuNewFolder_Click(object sender, System.EventArgs e)
		{
			System.IO.DirectoryInfo info = MakeNewFolder(this.fs.Location, ls.NewFolder );
			if(!info.Name.Equals(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				this.AutoSelectFileName = info.Name;
			}
			UpdateFolderList();
		}
		protected void MenuReload_Click(object sender, System.EventArgs e)
		{
			UpdateFolderList();
		}
		protected virtual void MenuDelete_Click(object sender, System.EventArgs e)
		{
			if(!FolderList_TrueFocus()) { return ;}
			if(FolderList_SelectedItem_IsUpFolder()) { return; }
			//削除す場所を記憶しておく
			int iBackupIndex = FolderList_SelectedIndex;
			// 削除するpathを読み込む
			System.IO.FileSystemInfo entry;
			if(FolderList_SelectedItem_IsFile())
			{
				entry = new System.IO.FileInfo(GetSelectedItemPath());
			}
			else
			{
				entry = new System.IO.DirectoryInfo(GetSelectedItemPath());
			}
			// 削除実行
			if(DeleteEntry(ref entry))
			{
				UpdateFolderList();
				if(FolderList.Items.Count > 0)
				{
					this.AutoSelectFileName = FolderList.Items[System.Math.Max(iBackupIndex-1, 0)].SubItems[0].Text;
				}
			}
			else
			{
				FolderList_SetFocus(iBackupIndex);
			}
		}
		protected virtual void MenuRename_Click(object sender, System.EventArgs e)
		{
			if(!FolderList_TrueFocus()) { return ;}
			if(FolderList_SelectedItem_IsUpFolder()) { return; }
			//フォーカスを記憶しておく
			int iBackupIndex = FolderList_SelectedIndex;
			// 名前を変更するpathを読み込む
			System.IO.FileSystemInfo entry;
			if(FolderList_SelectedItem_IsFile())
			{
				entry = new System.IO.FileInfo(GetSelectedItemPath());
			}
			else
			{
				entry = new System.IO.DirectoryInfo(GetSelectedItemPath());
			}
			// 名前変更実行
			if( RenameEntry(ref entry))
			{
				// entryを選択する
				this.AutoSelectFileName = entry.Name;
				UpdateFolderList();
				FolderList_SelectedText = entry.Name;
				return;
			}
			else
			{
				FolderList_SetFocus(iBackupIndex);
			}
		}
		private void MenuDetails_Click(object sender, System.EventArgs e)
		{
			FolderList.View = System.Windows.Forms.View.Details;
		}
		private void MenuSmallIcon_Click(object sender, System.EventArgs e)
		{
			FolderList.View = System.Windows.Forms.View.SmallIcon;
		}
		#endregion

		private void FileNameDisplay_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TemporaryFileName = FileNameDisplay.Text;
			//目的の処理を実行していく
			switch(e.KeyCode)
			{
				//エンター
				case System.Windows.Forms.Keys.Return:
					MenuAction_Click(sender, e);
					break;
			}
		}
		private void FileNameDisplay_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// 上下入力で、フォルダリストへ移る
				case System.Windows.Forms.Keys.Up:
				{
					FolderList.Focus();
					break;
				}
				case System.Windows.Forms.Keys.Down:
				{
					FolderList.Focus();
					break;
				}
				case System.Windows.Forms.Keys.Right:
				{
					break;
				}
			}
		}
		private void FolderList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.Equals(System.Windows.Forms.Keys.Back))
			{
				UpFolder();
				return;
			}
			if(!FolderList_TrueFocus()) { return ;}
			// 最初or最後ならファイル欄に移す
			if(e.KeyCode.Equals(System.Windows.Forms.Keys.Up) && FolderList_FocusTop())
			{
				FileNameDisplay.Focus();
				return;
			}
			if(e.KeyCode.Equals(System.Windows.Forms.Keys.Down) && FolderList_FocusBottom())
			{
				FileNameDisplay.Focus();
				FileNameDisplay.Select(FileNameDisplay.Text.Length, FileNameDisplay.Text.Length);
				return;
			}
		}
		protected virtual void FolderList_ItemActivate(object sender, System.EventArgs e)
		{
			if(!FolderList_TrueFocus()) { return ;}
			//上の階層フォルダの場合
			if(FolderList_SelectedItem_IsUpFolder())
			{
				UpFolder();
				UpdateFolderList();
				return;
			}
			//フォルダの場合
			if(FolderList_SelectedItem_IsFolder())
			{
				if(LocationChange(FolderList_SelectedText, true)) 
				{
					UpdateFolderList(); 
					return;
				}
			}
			//ファイルの場合
			else
			{
				this.TemporaryFileName = FolderList_SelectedText;
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				return;
			}
		}
		private void FolderList_ColumnClick_UpdateFolderList(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			switch(e.Column)
			{
				case 0:
					fs.SortKey = SortKeyType.Name;
					break;
				case 1:
					fs.SortKey = SortKeyType.Size;
					break;
				case 2:
					fs.SortKey = SortKeyType.Ext;
					break;
				case 3:
					fs.SortKey = SortKeyType.Date;
					break;
			}
			if(fs.Sorting == SortingType.Descending)	{ fs.Sorting = SortingType.Ascending; }
			else										{ fs.Sorting = SortingType.Descending; }
			UpdateFolderList();
		}

		/// <summary>
		/// ファイル/フォルダリストのカラム見出しをクリックしたときに発生するイベントを処理
		/// </summary>
		private void FolderList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			//リスト更新。これがないとカーソル位置がおかしくなる。謎
			FolderList.BeginUpdate();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// 今から並び変えで使用する情報を取得
			switch(e.Column)
			{
				case 0:
					fs.SortKey = SortKeyType.Name;
					break;
				case 1:
					fs.SortKey = SortKeyType.Size;
					break;
				case 2:
					fs.SortKey = SortKeyType.Ext;
					break;
				case 3:
					fs.SortKey = SortKeyType.Date;
					break;
			}
			if(fs.Sorting == SortingType.Descending)	{ fs.Sorting = SortingType.Ascending; }
			else										{ fs.Sorting = SortingType.Descending; }
			// ソートの実行
			if(e.Column.Equals(1)) 
			{
				// サイズソートのとき
				this.SortItems(new System.Windows.Forms.ColumnClickEventArgs(4));
			}
			else
			{
				this.SortItems(e); 
			}
			FolderList_SetAutoFocus();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			//リスト再描画
			FolderList.EndUpdate();
		}

		/// <summary>
		/// ソートの実行をする
		/// </summary>
		private void SortItems(System.Windows.Forms.ColumnClickEventArgs e)
		{
	        // 情報のソートをフォルダとファイルは別々に行う
			// ソートするカラムを設定して反転し、比較オブジェクトを作成する
			ColHeader reverseCol = (ColHeader) FolderList.Columns[e.Column];
			reverseCol.ascending = !reverseCol.ascending;
			// ファイル、フォルダを分けて、ソートとその情報を保持
			System.Collections.ArrayList arrFolders = new System.Collections.ArrayList();
			System.Collections.ArrayList arrFiles = new System.Collections.ArrayList();
			for(int i=0; i < this.FolderList.Items.Count; i++)
			{
                if(!FolderList_SelectedItem_IsUpFolder(i))
                {
                    if(FolderList_SelectedItem_IsFolder(i))	{ arrFolders.Add(new SortWrapper(FolderList.Items[i], e.Column)); }
                    else									{ arrFiles.Add(new SortWrapper(FolderList.Items[i], e.Column)); }
                }
			}
			arrFolders.Sort(0, arrFolders.Count, new SortWrapper.SortComparer(reverseCol.ascending));
			arrFiles.Sort(0, arrFiles.Count, new SortWrapper.SortComparer(reverseCol.ascending));
			// フォルダ、ファイルリストアップ
			this.FolderList.Items.Clear();
			this.FolderList_AddUpFolder();
			for(int i=0; i<arrFolders.Count; i++) { FolderList.Items.Add( ((SortWrapper)arrFolders[i]).sortItem ); }
			for(int i=0; i<arrFiles.Count;   i++) { FolderList.Items.Add( ((SortWrapper)arrFiles[i]).sortItem); }
		}

		#region ロケーション操作
		protected bool LocationChange(string newFolder, bool appendPath)
		{
			try
			{
				if(appendPath)	{ this.fs.Location = System.IO.Path.Combine(fs.Location, newFolder); }
				else			{ this.fs.Location = newFolder; }
			}
			catch
			{
				return UpFolder();
			}
			return true;
		}
		protected bool UpFolder()
		{
			try
			{
				// 戻ったフォルダにカーソルを合わせるよ
				AutoSelectFolderName = System.IO.Path.GetFileName(fs.Location);
				if(fs.UpFolder())	{ UpdateFolderList(); return true; }
				else				{ AutoSelectFolderName = string.Empty; return false; }//開始フォルダが見つからなかった
			}
			catch
			{//失敗したら１フォルダ上がる
				return UpFolder(); 
			}
		}
		#endregion
		#region フォルダリスト操作
		/// <summary>
		/// フォルダ/ファイルリストを更新。
		/// </summary>
		protected void UpdateFolderList()
		{
			//自動的に更新を繰り返すのを止める
			FolderList.BeginUpdate();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			//表示リストの更新
			FolderList.Items.Clear();
			try
			{
				if(this.ReadFolder) { this.GetFolderList(); }
				this.GetFileList();
			}
			catch(System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				if(fs.IsNowRootFolder()) 
				{ 
					System.Windows.Forms.MessageBox.Show(String.Format(ls.Message_WarningPathNotFound,fs.Location));
					this.DialogResult = System.Windows.Forms.DialogResult.Abort;//最上位が見つからないなら終了
					return;
				}
				else				{ UpFolder(); }//開始フォルダが見つからなかった
			}
			
			//フォルダ名表示
			if(fs.IsNowRootFolder())	{ FolderNameDisplay.Text = ((AlternativeRootLabel.Length < 1)? DefaultDeviceName : AlternativeRootLabel); }
			else						{ FolderNameDisplay.Text = (( AlternativeRootLabel.Length < 1 )? System.IO.Path.GetFileName(fs.Location) : AlternativeRootLabel + fs.Location); }
			//上に移動がないのならdisenable
			if(fs.IsNowRootFolder())	{ MenuUpFolder.Enabled = false; }
			else						{ MenuUpFolder.Enabled = true; }

			//カーソルを元に戻す
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			//ファイル/フォルダリストの表示を更新。自動更新を有効化
			FolderList.EndUpdate();
			//ファイル/フォルダリストのフォーカス変更
			FolderList_SetAutoFocus();
		}
		/// <summary>
		/// 上の階層へ戻るヘッダを更新
		/// </summary>
		private void FolderList_AddUpFolder()
		{
			if(!fs.IsNowRootFolder())
			{
				FolderList.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {"..", "", "", ""}));
				FolderList.Items[FolderList.Items.Count-1].ImageIndex = 1;
			}
		}
		/// <summary>
		/// フォルダリストを取得
		/// </summary>
		private void GetFolderList()
		{
			//ディレクトリ一覧を取得
			try	
			{
				fs.GetFolder();
			}
			// パスがないのなら、Exceptionを投げる
			catch 
			{ 
				if(this.CheckPathExists)
				{
					System.Windows.Forms.MessageBox.Show( String.Format(ls.Message_WarningPathNotFound, fs.Location) );
				}
				throw;
			}
			//上の階層、ディレクトリを表示
			FolderList_AddUpFolder();
			for(int i=0; i<fs.Count; i++)
			{
				fs[i].ExtType = ls.FileType_Folder ;
				FolderList.Items.Add(new System.Windows.Forms.ListViewItem(
					new string[] {fs[i].Name, "", fs[i].ExtType,
									 string.Format("{0} {1}",fs[i].Date.ToShortDateString(),fs[i].Date.ToShortTimeString()),""}));
				FolderList.Items[FolderList.Items.Count-1].ImageIndex = SetFolderIcon(fs[i]);
			}
			fs.Clear();
		}
		/// <summary>
		/// ファイルリストを取得
		/// </summary>
		private void GetFileList()
		{
			try
			{
				fs.GetFile();
			}
			catch
			{
				if(this.CheckPathExists)
				{
					System.Windows.Forms.MessageBox.Show( String.Format(ls.Message_WarningPathNotFound, fs.Location) );
				}
				throw;
			}
			for(int i=0; i<fs.Count; i++)
			{
				FolderList.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {fs[i].Name, fs[i].SizeString, fs[i].ExtType,
										 string.Format("{0} {1}", fs[i].Date.ToShortDateString(), fs[i].Date.ToShortTimeString()),
										 string.Format("{0,10:D10}",fs[i].Size)}));
				if(this.ReadFileIcon) { FolderList.Items[FolderList.Items.Count-1].ImageIndex = SetFileIcon(fs[i]); }
				else{ FolderList.Items[FolderList.Items.Count-1].ImageIndex = 2; }
			}
			fs.Clear();
		}
		/// <summary>
		/// 選択してるXXXのフルパスを取得
		/// </summary>
		protected string GetSelectedItemPath()
		{
			return System.IO.Path.Combine(fs.Location, FolderList_SelectedText);
		}
		//
		//	以下は、コードの簡便さのためのリスト情報取得
		//
		protected bool FolderList_TrueFocus()
		{
			if(FolderList.SelectedIndices.Count<=0) { return false; }
			return true;
		}
		protected bool FolderList_SelectedItem_IsFolder()
		{
			return FolderList_SelectedItem_IsFolder(FolderList_SelectedIndex);
		}
		protected bool FolderList_SelectedItem_IsFolder(int index)
		{
			if(FolderList.Items[index].SubItems[1].Text.Equals(""))		{ return true;}
			else														{ return false;}
		}
		protected bool FolderList_SelectedItem_IsFile()
		{
			return FolderList_SelectedItem_IsFile(FolderList_SelectedIndex);
		}
		protected bool FolderList_SelectedItem_IsFile(int index)
		{
			if(!FolderList.Items[index].SubItems[1].Text.Equals(""))		{ return true;}
			else															{ return false;}
		}
		protected bool FolderList_SelectedItem_IsUpFolder()
		{
			return FolderList_SelectedItem_IsUpFolder(FolderList_SelectedIndex);
		}
		protected bool FolderList_SelectedItem_IsUpFolder(int index)
		{
			if(FolderList.Items[index].SubItems[0].Text.Equals(".."))			{ return true;}
			else																{ return false;}
		}
		//
		//	以下はフォーカス操作
		//
		protected bool FolderList_FocusTop()
		{
			if (FolderList_SelectedIndex < 1)															{ return true; }
			else																						{ return false; }
		}
		protected bool FolderList_FocusBottom()
		{
			if (FolderList_SelectedIndex >= FolderList.Items.Count-1)									{ return true; }
			else																						{ return false; }
		}
		/// <summary>
		/// 注目されてるインデックスを取得
		/// </summary>
		protected int FolderList_SelectedIndex
		{
			get{ return FolderList.SelectedIndices[0]; }
		}
		/// <summary>
		/// 注目されてるアイテムの名前のゲッタセッタ
		/// このセッタを使って、リストのねぇ前を変更してぼよ
		/// </summary>
		protected string FolderList_SelectedText
		{
			get
			{ 
				if(!FolderList_TrueFocus()) { return string.Empty; }
				return FolderList.Items[FolderList_SelectedIndex].SubItems[0].Text;
			}
			set{ FolderList.Items[FolderList_SelectedIndex].SubItems[0].Text = value; }
		}
		/// <summary>
		/// フォーカスのインデックスセッター
		/// </summary>
		protected void FolderList_SetFocus(int index)
		{
			if(index < 0)						{ index = 0; }
			if(index > FolderList.Items.Count-1){ index = FolderList.Items.Count-1; }
			if(FolderList.Items.Count < 1)		{ return; }
			FolderList.Focus();
			FolderList.EnsureVisible(index);
			FolderList.Items[index].Selected = true;
			FolderList.Items[index].Focused = true;
		}
		/// <summary>
		/// フォーカスのスマート制御
		/// </summary>
		protected void FolderList_SetAutoFocus()
		{
			//落下年のための条件分岐
			if(!"".Equals(AutoSelectFileName))
			{
				FolderList_SetFocus(FolderList_GetFocusIndex( AutoSelectFileName));
				AutoSelectFileName = string.Empty;
				return;
			}
			if(!"".Equals(TemporaryFileName))
			{
				FolderList_SetFocus(FolderList_GetFocusIndex( TemporaryFileName));
				return;
			}
			if(!"".Equals(AutoSelectFolderName))
			{
				FolderList_SetFocus(FolderList_GetFocusIndex( AutoSelectFolderName ));
				AutoSelectFolderName = string.Empty;
				return;
			}
			FolderList_SetFocus(0);
		}
		//
		//	フィルタリング等
		//
		protected int FolderList_GetFocusIndex(string entryName)
		{
			for(int i=0; i<FolderList.Items.Count; i++)
			{
				if(System.Text.RegularExpressions.Regex.IsMatch(FolderList.Items[i].SubItems[0].Text, String.Format("^{0}$",System.Text.RegularExpressions.Regex.Escape(entryName)), System.Text.RegularExpressions.RegexOptions.IgnoreCase) )
				{
					return i;
				}
			}
			return 0;
		}
		#endregion

		private int SetFolderIcon(Entry e)
		{
			//一時属性、システム属性の時は逃げる
			if((e.Attributes & System.IO.FileAttributes.Temporary) 
				== System.IO.FileAttributes.Temporary
				|| (e.Attributes & System.IO.FileAttributes.System) 
				== System.IO.FileAttributes.System)
			{
				return GetIcon(e.FullName, e.FullName);
			}
			else
			{
				//そうじゃないならフォルダーアイコン
				return 0;
			}
		}
		private int SetFileIcon(Entry e)
		{
			if(!ReadFileIcon)	{ return 2; }
			string gettingIcon = String.Empty;
			//ファイル拡張子の調整。PEファイルやリンクのファイルはアイコンの差が独特のためフルパス情報も付加
			if(e.Extension.ToLower()==".exe" || e.Extension.ToLower()==".lnk")	{ gettingIcon = e.FullName; }
			else																{ gettingIcon = e.Extension; }
			gettingIcon = gettingIcon.ToLower();

			return GetIcon(gettingIcon, e.FullName);
		}

		internal static char[] InvalidFileNameChars = new char[]
		{
			'\\', '/', ':', '*', '?', '"', '<', '>', '|'
		};
	}
}
