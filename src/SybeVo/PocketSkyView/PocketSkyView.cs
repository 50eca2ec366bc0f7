/*
 * Main form of a handheld reader that lists authors by kana row, shows each author's works, and
 * downloads, opens and deletes their document files. The constructor builds the designer controls
 * and then one of two context-menu sets, chosen by platform. It also reads the assembly's path and
 * identity and hooks an HTTPAgentProcess into the shared HTTPAgent so download progress appears in
 * PreviewLabel. Four panels of the same size are stacked, and enabling one disables the other
 * three through their EnabledChanged handlers. Three index fields hold the current selection, and
 * two timers delay list fills. Loading falls back from local XML, to local HTML converted into
 * XML, to a download when online, and every setting is written to Lib.Param as soon as it changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.IO;
using System.Net;
using System.Threading;
using System.Reflection;
using SybeVo.WMDevice.FileDialog;
using SybeVo.Diagnostics;
using SybeVo.GetFolderInfo.FileDialog;
using SybeVo.Windows.Forms;

namespace SybeVo.PocketSkyView
{
	public class PocketSkyView : System.Windows.Forms.Form
	{
		#region windows.cs で生成する : MENU
		private System.Windows.Forms.MenuItem Menu_File;
		private System.Windows.Forms.MenuItem Menu_Exit;
		private System.Windows.Forms.MenuItem Menu_AuthorIndex;
		private System.Windows.Forms.MenuItem Menu_View;
		private System.Windows.Forms.MenuItem Menu_Preference;
		private System.Windows.Forms.MenuItem Menu_LoadDefault;
		#endregion
		#region windows.cs で生成する : Function PANEL
		private System.Windows.Forms.MenuItem Menu_Document;
		#endregion
		#region windows.cs で生成する : 設定ページ
		private System.Windows.Forms.Panel Panel_Preference;
		private System.Windows.Forms.Label AuthorIndexURL_Label;
		private System.Windows.Forms.Label ContentsFolderPath_Label;
		private System.Windows.Forms.Label XMLDataFolderPath_Label;
		/// <summary>
		/// Holds the work-file site list; one selection here is copied into three separate site
		/// indices in Lib.Param.
		/// </summary>
		private System.Windows.Forms.ComboBox TargetURLSelector;
		private System.Windows.Forms.Label TargetURLSelector_Label;
		#endregion
		#region windows.cs で生成する : 文書設定ページ
		private System.Windows.Forms.Panel Panel_Document;
		/// <summary>
		/// Items 0 to 4 map to Text, Ruby, HTML, EBK and PDF in GetWorkFileType, and the last item
		/// maps to Select. The selected index is also the key passed to Lib.Param.GetApp.
		/// </summary>
		private System.Windows.Forms.ComboBox WorkFileType;
		private System.Windows.Forms.Label WorkFileType_Label;
		#endregion
		#region windows.cs で生成する : 一覧ページ
		private System.Windows.Forms.Panel Panel_List;
		private System.Windows.Forms.Label PreviewLabel;
		#endregion
		#region windows.cs で生成する : バージョン情報ページ
		private System.Windows.Forms.Panel Panel_About;
		private System.Windows.Forms.Label About_ThisCorporation;
		private System.Windows.Forms.Label About_ThisVersion;
		private System.Windows.Forms.LinkLabel About_ThisName;
		/// <summary>
		/// Eleven fixed rows from the designer; the selected row index is the outer index into
		/// Lib.Authors.
		/// </summary>
		private System.Windows.Forms.ListView YomiList;
		private System.Windows.Forms.ColumnHeader YomiList_Column;
		/// <summary>
		/// Lists the names from Lib.Authors at the current kana row; its selected index is the
		/// second index into Lib.Authors.
		/// </summary>
		private System.Windows.Forms.ListView AuthorList;
		private System.Windows.Forms.ColumnHeader AuthorList_Column;
		/// <summary>
		/// One row per work of the selected author, each prefixed by a status mark from
		/// GetWorkName.
		/// </summary>
		private System.Windows.Forms.ListView WorkList;
		private System.Windows.Forms.ColumnHeader WorkList_Column;
		#endregion
		#region 設定 : ComboBox
		private System.Windows.Forms.ComboBox AuthorIndexURL;
		#endregion
		#region 文書設定 : CheckBox
		/// <summary>
		/// Programmatic Checked changes raise only CheckStateChanged, which enables or disables
		/// controls. Only a user Click writes the application path to Lib.Param.
		/// </summary>
		private System.Windows.Forms.CheckBox ApplicatonSelect_Check;
		private System.Windows.Forms.CheckBox DeleteZipFile;
		#endregion
		#region ServerSelect : Timer
		/// <summary>
		/// Enabled in the designer, but each tick disables it, so it fires once per restart.
		/// AuthorList_SelectedIndexChanged restarts it by setting Enabled to false and then true.
		/// SetParam takes its Interval from Lib.Param.
		/// </summary>
		private System.Windows.Forms.Timer WorkListDisplayTimer;
		#endregion
		#region 文書設定 : CheckBox
		private System.Windows.Forms.CheckBox DownLoadWorkNameFile;
		#endregion
		#region 文書設定 : CheckBox
		private System.Windows.Forms.CheckBox DownLoadAuthorNameFolder;
		#endregion
		#region WorkListDisplay : Timer
		/// <summary>
		/// Works as a one-shot delay in the same way, restarted by YomiList_SelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.Timer AuthorListDisplayTimer;
		#endregion
		#region ApplicatonSelect : CheckBox
		private System.Windows.Forms.CheckBox ApplicatonSelect_ContentsPathQuoted;
		#endregion
		#region AboutMenu
		private System.Windows.Forms.MenuItem Menu_About;
		#endregion
		#region Select : MenuItem
		private System.Windows.Forms.MenuItem menuItem5;
		#endregion
		#region WizardPageE,WizardPageF には存在しないコントロール
		#region Online : MenuItem
		/// <summary>
		/// Its Checked state is the online flag. Every download call in this form (Lib.Get,
		/// author.Get, work.Get and file.Get) runs only while it is set.
		/// </summary>
		private System.Windows.Forms.MenuItem Menu_Online;
		private System.Windows.Forms.MenuItem menuItem4;
		#endregion
		#region WindwosCE ( Pocket PC ) の ContextMenu
		#region List : MenuItem
		private System.Windows.Forms.MenuItem menuItem1;
		#endregion
		#region ListControl用 : Panel
		private System.Windows.Forms.Panel Panel_ListControl;
		#endregion
		#endregion
		#endregion
		#region windows.cs で生成する : ComboBox
		private System.Windows.Forms.ComboBox ContentsFolderPath;
		private System.Windows.Forms.ComboBox DataFolderPath;
		private System.Windows.Forms.ComboBox ApplicatonSelect_ComboBox;
		#endregion

		#region windows.cs で生成する : Label
		private System.Windows.Forms.Label label1;
		#endregion

		#region windows.cs で生成する : PictureBox
		private System.Windows.Forms.PictureBox pictureBox1;
		#endregion
		#region ThisCorporationUrl : LinkLabel
		private System.Windows.Forms.LinkLabel About_ThisUrl;
		#endregion
		#region Windows-ce ( Pocket PC ) の MainMenu, ContextMenu
		private System.Windows.Forms.MainMenu mainMenu1;
		#region SelectOpenWorkFileType
		/// <summary>
		/// The ContextMenuSP fields are created only by InitializeSP and the ContextMenu fields
		/// below only by Initialize, so the other set stays null. The Show and ItemEnableChange
		/// helpers pick the set by PlatformInfo.
		/// </summary>
		private SybeVo.Windows.Forms.ContextMenuSP ContextMenuSP_SelectOpenWorkFileType;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectOpenWorkFileType_Text;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectOpenWorkFileType_Ruby;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectOpenWorkFileType_HTML;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectOpenWorkFileType_EBK;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectOpenWorkFileType_PDF;
		#endregion
		#region SelectDownLoadWorkFileType
		private SybeVo.Windows.Forms.ContextMenuSP ContextMenuSP_SelectDownLoadWorkFileType;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectDownLoadWorkFileType_PDF;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectDownLoadWorkFileType_HTML;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectDownLoadWorkFileType_EBK;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectDownLoadWorkFileType_Ruby;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_SelectDownLoadWorkFileType_Text;
		#endregion
		#region ActionWork
		private SybeVo.Windows.Forms.ContextMenuSP ContextMenuSP_ActionWork;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_ActionWork_Open;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_ActionWork_Delete;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_ActionWork_GetWorkCard;
		#endregion
		#region ActionAuthor
		private SybeVo.Windows.Forms.ContextMenuSP ContextMenuSP_ActionAuthor;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_ActionAuthor_Delete;
		private SybeVo.Windows.Forms.ContextMenuItem ContextMenuSP_ActionAuthor_GetWorksFile;
		#endregion
		#region SelectOpenWorkFileType
		private System.Windows.Forms.ContextMenu ContextMenu_SelectOpenWorkFileType;
		private System.Windows.Forms.MenuItem ContextMenu_SelectOpenWorkFileType_Text;
		private System.Windows.Forms.MenuItem ContextMenu_SelectOpenWorkFileType_Ruby;
		private System.Windows.Forms.MenuItem ContextMenu_SelectOpenWorkFileType_HTML;
		private System.Windows.Forms.MenuItem ContextMenu_SelectOpenWorkFileType_EBK;
		private System.Windows.Forms.MenuItem ContextMenu_SelectOpenWorkFileType_PDF;
		#endregion
		#region SelectDownLoadWorkFileType
		private System.Windows.Forms.ContextMenu ContextMenu_SelectDownLoadWorkFileType;
		private System.Windows.Forms.MenuItem ContextMenu_SelectDownLoadWorkFileType_PDF;
		private System.Windows.Forms.MenuItem ContextMenu_SelectDownLoadWorkFileType_HTML;
		private System.Windows.Forms.MenuItem ContextMenu_SelectDownLoadWorkFileType_EBK;
		private System.Windows.Forms.MenuItem ContextMenu_SelectDownLoadWorkFileType_Ruby;
		private System.Windows.Forms.MenuItem ContextMenu_SelectDownLoadWorkFileType_Text;
		#endregion
		#region ActionWork
		private System.Windows.Forms.ContextMenu ContextMenu_ActionWork;
		private System.Windows.Forms.MenuItem ContextMenu_ActionWork_Open;
		private System.Windows.Forms.MenuItem ContextMenu_ActionWork_Delete;
		private System.Windows.Forms.MenuItem ContextMenu_ActionWork_GetWorkCard;
		#endregion
		#region ActionAuthor
		private System.Windows.Forms.ContextMenu ContextMenu_ActionAuthor;
		private System.Windows.Forms.MenuItem ContextMenu_ActionAuthor_Delete;
		private System.Windows.Forms.MenuItem ContextMenu_ActionAuthor_GetWorksFile;
		#endregion
		#endregion

		#region Noname Fields
		/// <summary>
		/// Starts at 0, so the first display uses the first kana row. Changing this index resets
		/// AuthorList_SelectedIndex to 0, and changing that resets WorkList_SelectedIndex to 0.
		/// </summary>
		private int YomiList_SelectedIndex;
		private int AuthorList_SelectedIndex;
		private int WorkList_SelectedIndex;
		/// <summary>
		/// Shared author database and settings; Lib.Param is read in Load and written after each
		/// settings change.
		/// </summary>
		private Library Lib = new Library();
		/// <summary>
		/// The list whose selection changed last; PocketSkyView_GotFocus gives focus back to it.
		/// </summary>
		private ListView Focused_ListView;
		/// <summary>
		/// Set by SetWorkList when it shows only the first 20 works of a longer list.
		/// </summary>
		private bool Continue_WorkList; // Work 一覧を続けて設定する必要があるフラグ
		/// <summary>
		/// Help viewer started by ShowHelp with the help file and an anchor as its argument.
		/// </summary>
		private string ThisHelpViewerPath = @"\Windows\peghelp.exe";
		#endregion
		#region Name
		/// <summary>
		/// Filled by GetThisPath; GetInfo reads the last write time of this path, so GetThisPath
		/// must run first.
		/// </summary>
		private string ThisFullPath;
		private string ThisFileName;
		private string ThisWorkDir;
		private string ThisHelpFileName;
		private string ThisName;
		private string ThisCulture;
		private Version ThisVersion;
		private string ThisPublicKeyToken;
		private DateTime ThisDate;
		#endregion
		/// <summary>
		/// Assigned in the constructor after the menus are built, so only code that runs later
		/// reads it.
		/// </summary>
		private SybeVo.WMDevice.FileDialog.PlatformInfo.Platform PlatformInfo;
		/// <summary>
		/// One dialog is shared by both folder pickers; each handler sets SelectedPath before
		/// showing it.
		/// </summary>
		private SybeVo.Windows.Forms.FolderBrowserDialog FolderBrowser = SybeVo.Windows.Forms.FolderBrowserDialogFactory.MakeFolderBrowserDialog();

		public PocketSkyView()
		{
			// Must run first, because Initialize attaches its menus to AuthorList and WorkList,
			// and SetFont later touches these controls.
			InitializeComponent();
			// Queries the platform directly because the PlatformInfo field is not assigned until
			// further down.
			if (SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatform() == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				Initialize();
			}
			else
			{
				InitializeSP();
			}
			// GetThisPath must come before GetInfo, which reads the file time of ThisFullPath.
			GetThisPath();
			GetInfo();
			PlatformInfo = SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatform();
			// The library's working path is the folder that holds the executable.
			Lib.Param.FilePath = ThisWorkDir;
			// From here on, HTTPAgent reports each request to this object, which writes its status
			// text into PreviewLabel.
			HTTPAgentProcess agentProcess = new HTTPAgentProcess();
			agentProcess.MessageControl = PreviewLabel;
			HTTPAgent.GetInstance().Event = agentProcess;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PocketSkyView));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.Menu_File = new System.Windows.Forms.MenuItem();
			this.Menu_Online = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.Menu_Document = new System.Windows.Forms.MenuItem();
			this.Menu_Preference = new System.Windows.Forms.MenuItem();
			this.Menu_LoadDefault = new System.Windows.Forms.MenuItem();
			this.Menu_AuthorIndex = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.Menu_About = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.Menu_Exit = new System.Windows.Forms.MenuItem();
			this.Menu_View = new System.Windows.Forms.MenuItem();
			this.Panel_Preference = new System.Windows.Forms.Panel();
			this.ContentsFolderPath = new System.Windows.Forms.ComboBox();
			this.DataFolderPath = new System.Windows.Forms.ComboBox();
			this.ContentsFolderPath_Label = new System.Windows.Forms.Label();
			this.XMLDataFolderPath_Label = new System.Windows.Forms.Label();
			this.TargetURLSelector = new System.Windows.Forms.ComboBox();
			this.TargetURLSelector_Label = new System.Windows.Forms.Label();
			this.AuthorIndexURL = new System.Windows.Forms.ComboBox();
			this.AuthorIndexURL_Label = new System.Windows.Forms.Label();
			this.Panel_Document = new System.Windows.Forms.Panel();
			this.ApplicatonSelect_ComboBox = new System.Windows.Forms.ComboBox();
			this.WorkFileType = new System.Windows.Forms.ComboBox();
			this.WorkFileType_Label = new System.Windows.Forms.Label();
			this.ApplicatonSelect_Check = new System.Windows.Forms.CheckBox();
			this.ApplicatonSelect_ContentsPathQuoted = new System.Windows.Forms.CheckBox();
			this.DeleteZipFile = new System.Windows.Forms.CheckBox();
			this.DownLoadAuthorNameFolder = new System.Windows.Forms.CheckBox();
			this.DownLoadWorkNameFile = new System.Windows.Forms.CheckBox();
			this.Panel_List = new System.Windows.Forms.Panel();
			this.Panel_ListControl = new System.Windows.Forms.Panel();
			this.PreviewLabel = new System.Windows.Forms.Label();
			this.YomiList = new System.Windows.Forms.ListView();
			this.YomiList_Column = new System.Windows.Forms.ColumnHeader();
			this.AuthorList = new System.Windows.Forms.ListView();
			this.AuthorList_Column = new System.Windows.Forms.ColumnHeader();
			this.WorkList = new System.Windows.Forms.ListView();
			this.WorkList_Column = new System.Windows.Forms.ColumnHeader();
			this.Panel_About = new System.Windows.Forms.Panel();
			this.About_ThisUrl = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.About_ThisCorporation = new System.Windows.Forms.Label();
			this.About_ThisVersion = new System.Windows.Forms.Label();
			this.About_ThisName = new System.Windows.Forms.LinkLabel();
			this.WorkListDisplayTimer = new System.Windows.Forms.Timer();
			this.AuthorListDisplayTimer = new System.Windows.Forms.Timer();
			this.Panel_Preference.SuspendLayout();
			this.Panel_Document.SuspendLayout();
			this.Panel_List.SuspendLayout();
			this.Panel_ListControl.SuspendLayout();
			this.Panel_About.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Menu_File);
			this.mainMenu1.MenuItems.Add(this.Menu_View);
			// 
			// Menu_File
			// 
			this.Menu_File.MenuItems.Add(this.Menu_Online);
			this.Menu_File.MenuItems.Add(this.menuItem4);
			this.Menu_File.MenuItems.Add(this.Menu_Document);
			this.Menu_File.MenuItems.Add(this.Menu_Preference);
			this.Menu_File.MenuItems.Add(this.Menu_LoadDefault);
			this.Menu_File.MenuItems.Add(this.Menu_AuthorIndex);
			this.Menu_File.MenuItems.Add(this.menuItem1);
			this.Menu_File.MenuItems.Add(this.Menu_About);
			this.Menu_File.MenuItems.Add(this.menuItem5);
			this.Menu_File.MenuItems.Add(this.Menu_Exit);
			this.Menu_File.Text = "ファイル";
			// 
			// Menu_Online
			// 
			this.Menu_Online.Text = "オンライン/オフライン";
			this.Menu_Online.Click += new System.EventHandler(this.Menu_Online_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// Menu_Document
			// 
			this.Menu_Document.Text = "文書設定";
			this.Menu_Document.Click += new System.EventHandler(this.Menu_Document_Click);
			// 
			// Menu_Preference
			// 
			this.Menu_Preference.Text = "設定";
			this.Menu_Preference.Click += new System.EventHandler(this.Menu_Preference_Click);
			// 
			// Menu_LoadDefault
			// 
			this.Menu_LoadDefault.Text = "設定の初期化";
			this.Menu_LoadDefault.Click += new System.EventHandler(this.LoadDefault_Click);
			// 
			// Menu_AuthorIndex
			// 
			this.Menu_AuthorIndex.Text = "作者一覧の更新";
			this.Menu_AuthorIndex.Click += new System.EventHandler(this.Menu_AuthorIndex_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// Menu_About
			// 
			this.Menu_About.Text = "バージョン情報";
			this.Menu_About.Click += new System.EventHandler(this.Menu_About_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// Menu_Exit
			// 
			this.Menu_Exit.Text = "終了";
			this.Menu_Exit.Click += new System.EventHandler(this.Menu_Exit_Click);
			// 
			// Menu_View
			// 
			this.Menu_View.Text = "作品リスト";
			this.Menu_View.Click += new System.EventHandler(this.Menu_View_Click);
			// 
			// Panel_Preference
			// 
			this.Panel_Preference.AutoScroll = true;
			this.Panel_Preference.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.Panel_Preference.Controls.Add(this.ContentsFolderPath);
			this.Panel_Preference.Controls.Add(this.DataFolderPath);
			this.Panel_Preference.Controls.Add(this.ContentsFolderPath_Label);
			this.Panel_Preference.Controls.Add(this.XMLDataFolderPath_Label);
			this.Panel_Preference.Controls.Add(this.TargetURLSelector);
			this.Panel_Preference.Controls.Add(this.TargetURLSelector_Label);
			this.Panel_Preference.Controls.Add(this.AuthorIndexURL);
			this.Panel_Preference.Controls.Add(this.AuthorIndexURL_Label);
			this.Panel_Preference.Enabled = false;
			this.Panel_Preference.Location = new System.Drawing.Point(0, 0);
			this.Panel_Preference.Name = "Panel_Preference";
			this.Panel_Preference.Size = new System.Drawing.Size(240, 268);
			this.Panel_Preference.EnabledChanged += new System.EventHandler(this.Panel_Preference_EnabledChanged);
			// 
			// ContentsFolderPath
			// 
			this.ContentsFolderPath.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ContentsFolderPath.Items.Add("");
			this.ContentsFolderPath.Items.Add("フォルダを選択する...");
			this.ContentsFolderPath.Location = new System.Drawing.Point(17, 95);
			this.ContentsFolderPath.Name = "ContentsFolderPath";
			this.ContentsFolderPath.Size = new System.Drawing.Size(212, 22);
			this.ContentsFolderPath.TabIndex = 42;
			this.ContentsFolderPath.SelectedIndexChanged += new System.EventHandler(this.ContentsFolderPath_SelectedIndexChanged);
			this.ContentsFolderPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ContentsFolderPath_KeyDown);
			// 
			// DataFolderPath
			// 
			this.DataFolderPath.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.DataFolderPath.Items.Add("");
			this.DataFolderPath.Items.Add("フォルダを選択する...");
			this.DataFolderPath.Location = new System.Drawing.Point(17, 33);
			this.DataFolderPath.Name = "DataFolderPath";
			this.DataFolderPath.Size = new System.Drawing.Size(212, 22);
			this.DataFolderPath.TabIndex = 41;
			this.DataFolderPath.SelectedIndexChanged += new System.EventHandler(this.DataFolderPath_SelectedIndexChanged);
			this.DataFolderPath.GotFocus += new System.EventHandler(this.DataFolderPath_GotFocus);
			this.DataFolderPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataFolderPath_KeyDown);
			// 
			// ContentsFolderPath_Label
			// 
			this.ContentsFolderPath_Label.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.ContentsFolderPath_Label.ForeColor = System.Drawing.SystemColors.Control;
			this.ContentsFolderPath_Label.Location = new System.Drawing.Point(4, 72);
			this.ContentsFolderPath_Label.Name = "ContentsFolderPath_Label";
			this.ContentsFolderPath_Label.Size = new System.Drawing.Size(225, 19);
			this.ContentsFolderPath_Label.Text = "文書ダウンロードフォルダ";
			// 
			// XMLDataFolderPath_Label
			// 
			this.XMLDataFolderPath_Label.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.XMLDataFolderPath_Label.ForeColor = System.Drawing.SystemColors.Control;
			this.XMLDataFolderPath_Label.Location = new System.Drawing.Point(4, 7);
			this.XMLDataFolderPath_Label.Name = "XMLDataFolderPath_Label";
			this.XMLDataFolderPath_Label.Size = new System.Drawing.Size(225, 19);
			this.XMLDataFolderPath_Label.Text = "データフォルダ";
			// 
			// TargetURLSelector
			// 
			this.TargetURLSelector.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.TargetURLSelector.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.TargetURLSelector.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.TargetURLSelector.Location = new System.Drawing.Point(14, 158);
			this.TargetURLSelector.Name = "TargetURLSelector";
			this.TargetURLSelector.Size = new System.Drawing.Size(214, 22);
			this.TargetURLSelector.TabIndex = 43;
			this.TargetURLSelector.SelectedIndexChanged += new System.EventHandler(this.TargetURLSelector_SelectedIndexChanged);
			this.TargetURLSelector.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TargetURLSelector_KeyDown);
			// 
			// TargetURLSelector_Label
			// 
			this.TargetURLSelector_Label.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.TargetURLSelector_Label.ForeColor = System.Drawing.SystemColors.Control;
			this.TargetURLSelector_Label.Location = new System.Drawing.Point(4, 134);
			this.TargetURLSelector_Label.Name = "TargetURLSelector_Label";
			this.TargetURLSelector_Label.Size = new System.Drawing.Size(224, 19);
			this.TargetURLSelector_Label.Text = "ダウンロードするサイト";
			// 
			// AuthorIndexURL
			// 
			this.AuthorIndexURL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.AuthorIndexURL.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.AuthorIndexURL.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.AuthorIndexURL.Location = new System.Drawing.Point(14, 221);
			this.AuthorIndexURL.Name = "AuthorIndexURL";
			this.AuthorIndexURL.Size = new System.Drawing.Size(214, 22);
			this.AuthorIndexURL.TabIndex = 44;
			this.AuthorIndexURL.SelectedIndexChanged += new System.EventHandler(this.AuthorIndexURL_SelectedIndexChanged);
			this.AuthorIndexURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AuthorIndexURL_KeyDown);
			// 
			// AuthorIndexURL_Label
			// 
			this.AuthorIndexURL_Label.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.AuthorIndexURL_Label.ForeColor = System.Drawing.SystemColors.Control;
			this.AuthorIndexURL_Label.Location = new System.Drawing.Point(4, 198);
			this.AuthorIndexURL_Label.Name = "AuthorIndexURL_Label";
			this.AuthorIndexURL_Label.Size = new System.Drawing.Size(225, 19);
			this.AuthorIndexURL_Label.Text = "作者一覧ダウンロードサイト";
			// 
			// Panel_Document
			// 
			this.Panel_Document.AutoScroll = true;
			this.Panel_Document.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.Panel_Document.Controls.Add(this.ApplicatonSelect_ComboBox);
			this.Panel_Document.Controls.Add(this.WorkFileType);
			this.Panel_Document.Controls.Add(this.WorkFileType_Label);
			this.Panel_Document.Controls.Add(this.ApplicatonSelect_Check);
			this.Panel_Document.Controls.Add(this.ApplicatonSelect_ContentsPathQuoted);
			this.Panel_Document.Controls.Add(this.DeleteZipFile);
			this.Panel_Document.Controls.Add(this.DownLoadAuthorNameFolder);
			this.Panel_Document.Controls.Add(this.DownLoadWorkNameFile);
			this.Panel_Document.Enabled = false;
			this.Panel_Document.Location = new System.Drawing.Point(0, 0);
			this.Panel_Document.Name = "Panel_Document";
			this.Panel_Document.Size = new System.Drawing.Size(240, 268);
			this.Panel_Document.EnabledChanged += new System.EventHandler(this.Panel_Document_EnabledChanged);
			// 
			// ApplicatonSelect_ComboBox
			// 
			this.ApplicatonSelect_ComboBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ApplicatonSelect_ComboBox.Enabled = false;
			this.ApplicatonSelect_ComboBox.Items.Add("");
			this.ApplicatonSelect_ComboBox.Items.Add("アプリケーションを選択...");
			this.ApplicatonSelect_ComboBox.Location = new System.Drawing.Point(21, 82);
			this.ApplicatonSelect_ComboBox.Name = "ApplicatonSelect_ComboBox";
			this.ApplicatonSelect_ComboBox.Size = new System.Drawing.Size(195, 22);
			this.ApplicatonSelect_ComboBox.TabIndex = 3;
			this.ApplicatonSelect_ComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplicatonSelect_ComboBox_SelectedIndexChanged);
			this.ApplicatonSelect_ComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApplicatonSelect_ComboBox_KeyDown);
			// 
			// WorkFileType
			// 
			this.WorkFileType.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.WorkFileType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.WorkFileType.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.WorkFileType.Items.Add("テキストファイル ( ルビなし )");
			this.WorkFileType.Items.Add("テキストファイル ( ルビ付き )");
			this.WorkFileType.Items.Add("HTML ファイル");
			this.WorkFileType.Items.Add("エキスパンドブック");
			this.WorkFileType.Items.Add("PDF ファイル");
			this.WorkFileType.Items.Add("ダウンロード時選択");
			this.WorkFileType.Location = new System.Drawing.Point(21, 31);
			this.WorkFileType.Name = "WorkFileType";
			this.WorkFileType.Size = new System.Drawing.Size(195, 22);
			this.WorkFileType.TabIndex = 1;
			this.WorkFileType.SelectedIndexChanged += new System.EventHandler(this.WorkFileType_SelectedIndexChanged);
			this.WorkFileType.GotFocus += new System.EventHandler(this.WorkFileType_GotFocus);
			this.WorkFileType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorkFileType_KeyDown);
			// 
			// WorkFileType_Label
			// 
			this.WorkFileType_Label.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.WorkFileType_Label.ForeColor = System.Drawing.SystemColors.Control;
			this.WorkFileType_Label.Location = new System.Drawing.Point(4, 7);
			this.WorkFileType_Label.Name = "WorkFileType_Label";
			this.WorkFileType_Label.Size = new System.Drawing.Size(225, 19);
			this.WorkFileType_Label.Text = "ダウンロードする文書タイプ";
			// 
			// ApplicatonSelect_Check
			// 
			this.ApplicatonSelect_Check.Enabled = false;
			this.ApplicatonSelect_Check.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.ApplicatonSelect_Check.ForeColor = System.Drawing.SystemColors.Control;
			this.ApplicatonSelect_Check.Location = new System.Drawing.Point(4, 56);
			this.ApplicatonSelect_Check.Name = "ApplicatonSelect_Check";
			this.ApplicatonSelect_Check.Size = new System.Drawing.Size(206, 25);
			this.ApplicatonSelect_Check.TabIndex = 2;
			this.ApplicatonSelect_Check.Text = "アプリケーションを指定";
			this.ApplicatonSelect_Check.CheckStateChanged += new System.EventHandler(this.ApplicatonSelect_Check_CheckStateChanged);
			this.ApplicatonSelect_Check.Click += new System.EventHandler(this.ApplicatonSelect_Check_Click);
			// 
			// ApplicatonSelect_ContentsPathQuoted
			// 
			this.ApplicatonSelect_ContentsPathQuoted.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.ApplicatonSelect_ContentsPathQuoted.ForeColor = System.Drawing.SystemColors.Control;
			this.ApplicatonSelect_ContentsPathQuoted.Location = new System.Drawing.Point(21, 105);
			this.ApplicatonSelect_ContentsPathQuoted.Name = "ApplicatonSelect_ContentsPathQuoted";
			this.ApplicatonSelect_ContentsPathQuoted.Size = new System.Drawing.Size(208, 25);
			this.ApplicatonSelect_ContentsPathQuoted.TabIndex = 4;
			this.ApplicatonSelect_ContentsPathQuoted.Text = "パスを \" で囲う";
			this.ApplicatonSelect_ContentsPathQuoted.Click += new System.EventHandler(this.ApplicatonSelect_ContentsPathQuoted_Click);
			// 
			// DeleteZipFile
			// 
			this.DeleteZipFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.DeleteZipFile.ForeColor = System.Drawing.SystemColors.Control;
			this.DeleteZipFile.Location = new System.Drawing.Point(4, 144);
			this.DeleteZipFile.Name = "DeleteZipFile";
			this.DeleteZipFile.Size = new System.Drawing.Size(216, 25);
			this.DeleteZipFile.TabIndex = 5;
			this.DeleteZipFile.Text = "展開後 Zip ファイル削除";
			this.DeleteZipFile.CheckStateChanged += new System.EventHandler(this.DeleteZipFile_Click);
			// 
			// DownLoadAuthorNameFolder
			// 
			this.DownLoadAuthorNameFolder.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.DownLoadAuthorNameFolder.ForeColor = System.Drawing.SystemColors.Control;
			this.DownLoadAuthorNameFolder.Location = new System.Drawing.Point(4, 170);
			this.DownLoadAuthorNameFolder.Name = "DownLoadAuthorNameFolder";
			this.DownLoadAuthorNameFolder.Size = new System.Drawing.Size(216, 25);
			this.DownLoadAuthorNameFolder.TabIndex = 6;
			this.DownLoadAuthorNameFolder.Text = "作者名のフォルダに保存";
			this.DownLoadAuthorNameFolder.Click += new System.EventHandler(this.DownLoadAuthorNameFolder_Click);
			// 
			// DownLoadWorkNameFile
			// 
			this.DownLoadWorkNameFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.DownLoadWorkNameFile.ForeColor = System.Drawing.SystemColors.Control;
			this.DownLoadWorkNameFile.Location = new System.Drawing.Point(4, 198);
			this.DownLoadWorkNameFile.Name = "DownLoadWorkNameFile";
			this.DownLoadWorkNameFile.Size = new System.Drawing.Size(217, 25);
			this.DownLoadWorkNameFile.TabIndex = 13;
			this.DownLoadWorkNameFile.Text = "作品は作品名で保存する";
			this.DownLoadWorkNameFile.CheckStateChanged += new System.EventHandler(this.DownLoadWorkNameFile_CheckStateChanged);
			this.DownLoadWorkNameFile.Click += new System.EventHandler(this.DownLoadWorkNameFile_Click);
			// 
			// Panel_List
			// 
			this.Panel_List.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.Panel_List.Controls.Add(this.Panel_ListControl);
			this.Panel_List.Controls.Add(this.YomiList);
			this.Panel_List.Controls.Add(this.AuthorList);
			this.Panel_List.Controls.Add(this.WorkList);
			this.Panel_List.Enabled = false;
			this.Panel_List.Location = new System.Drawing.Point(0, 0);
			this.Panel_List.Name = "Panel_List";
			this.Panel_List.Size = new System.Drawing.Size(240, 268);
			this.Panel_List.EnabledChanged += new System.EventHandler(this.Panel_List_EnabledChanged);
			// 
			// Panel_ListControl
			// 
			this.Panel_ListControl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.Panel_ListControl.Controls.Add(this.PreviewLabel);
			this.Panel_ListControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Panel_ListControl.Location = new System.Drawing.Point(0, 232);
			this.Panel_ListControl.Name = "Panel_ListControl";
			this.Panel_ListControl.Size = new System.Drawing.Size(240, 36);
			// 
			// PreviewLabel
			// 
			this.PreviewLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.PreviewLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.PreviewLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.PreviewLabel.Location = new System.Drawing.Point(7, 0);
			this.PreviewLabel.Name = "PreviewLabel";
			this.PreviewLabel.Size = new System.Drawing.Size(219, 36);
			this.PreviewLabel.Text = "準備完了";
			// 
			// YomiList
			// 
			this.YomiList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.YomiList.Columns.Add(this.YomiList_Column);
			this.YomiList.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.YomiList.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.YomiList.FullRowSelect = true;
			this.YomiList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			listViewItem1.Text = "あ";
			listViewItem2.Text = "か";
			listViewItem3.Text = "さ";
			listViewItem4.Text = "た";
			listViewItem5.Text = "な";
			listViewItem6.Text = "は";
			listViewItem7.Text = "ま";
			listViewItem8.Text = "や";
			listViewItem9.Text = "ら";
			listViewItem10.Text = "わ";
			listViewItem11.Text = "その他";
			this.YomiList.Items.Add(listViewItem1);
			this.YomiList.Items.Add(listViewItem2);
			this.YomiList.Items.Add(listViewItem3);
			this.YomiList.Items.Add(listViewItem4);
			this.YomiList.Items.Add(listViewItem5);
			this.YomiList.Items.Add(listViewItem6);
			this.YomiList.Items.Add(listViewItem7);
			this.YomiList.Items.Add(listViewItem8);
			this.YomiList.Items.Add(listViewItem9);
			this.YomiList.Items.Add(listViewItem10);
			this.YomiList.Items.Add(listViewItem11);
			this.YomiList.Location = new System.Drawing.Point(3, 3);
			this.YomiList.Name = "YomiList";
			this.YomiList.Size = new System.Drawing.Size(90, 78);
			this.YomiList.TabIndex = 1;
			this.YomiList.View = System.Windows.Forms.View.Details;
			this.YomiList.SelectedIndexChanged += new System.EventHandler(this.YomiList_SelectedIndexChanged);
			this.YomiList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.YomiList_KeyDown);
			// 
			// YomiList_Column
			// 
			this.YomiList_Column.Text = "ColumnHeader";
			this.YomiList_Column.Width = 75;
			// 
			// AuthorList
			// 
			this.AuthorList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.AuthorList.Columns.Add(this.AuthorList_Column);
			this.AuthorList.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.AuthorList.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.AuthorList.FullRowSelect = true;
			this.AuthorList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.AuthorList.Location = new System.Drawing.Point(3, 87);
			this.AuthorList.Name = "AuthorList";
			this.AuthorList.Size = new System.Drawing.Size(90, 142);
			this.AuthorList.TabIndex = 2;
			this.AuthorList.View = System.Windows.Forms.View.Details;
			this.AuthorList.SelectedIndexChanged += new System.EventHandler(this.AuthorList_SelectedIndexChanged);
			this.AuthorList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AuthorList_KeyDown);
			// 
			// AuthorList_Column
			// 
			this.AuthorList_Column.Text = "ColumnHeader";
			this.AuthorList_Column.Width = 75;
			// 
			// WorkList
			// 
			this.WorkList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.WorkList.Columns.Add(this.WorkList_Column);
			this.WorkList.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.WorkList.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.WorkList.FullRowSelect = true;
			this.WorkList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.WorkList.Location = new System.Drawing.Point(97, 3);
			this.WorkList.Name = "WorkList";
			this.WorkList.Size = new System.Drawing.Size(140, 226);
			this.WorkList.TabIndex = 3;
			this.WorkList.View = System.Windows.Forms.View.Details;
			this.WorkList.SelectedIndexChanged += new System.EventHandler(this.WorkList_SelectedIndexChanged);
			this.WorkList.GotFocus += new System.EventHandler(this.WorkList_GotFocus);
			this.WorkList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorkList_KeyDown);
			// 
			// WorkList_Column
			// 
			this.WorkList_Column.Text = "ColumnHeader";
			this.WorkList_Column.Width = 120;
			// 
			// Panel_About
			// 
			this.Panel_About.AutoScroll = true;
			this.Panel_About.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.Panel_About.Controls.Add(this.About_ThisUrl);
			this.Panel_About.Controls.Add(this.pictureBox1);
			this.Panel_About.Controls.Add(this.label1);
			this.Panel_About.Controls.Add(this.About_ThisCorporation);
			this.Panel_About.Controls.Add(this.About_ThisVersion);
			this.Panel_About.Controls.Add(this.About_ThisName);
			this.Panel_About.Enabled = false;
			this.Panel_About.Location = new System.Drawing.Point(0, 0);
			this.Panel_About.Name = "Panel_About";
			this.Panel_About.Size = new System.Drawing.Size(240, 268);
			this.Panel_About.EnabledChanged += new System.EventHandler(this.Panel_About_EnabledChanged);
			// 
			// About_ThisUrl
			// 
			this.About_ThisUrl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
			this.About_ThisUrl.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.About_ThisUrl.Location = new System.Drawing.Point(17, 197);
			this.About_ThisUrl.Name = "About_ThisUrl";
			this.About_ThisUrl.Size = new System.Drawing.Size(207, 20);
			this.About_ThisUrl.TabIndex = 6;
			this.About_ThisUrl.Text = "http://vendor.example/";
			this.About_ThisUrl.Click += new System.EventHandler(this.About_ThisUrl_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(21, 100);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(64, 64);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.SystemColors.Control;
			this.label1.Location = new System.Drawing.Point(21, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(168, 22);
			this.label1.Text = "青空文庫ブラウザ";
			// 
			// About_ThisCorporation
			// 
			this.About_ThisCorporation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.About_ThisCorporation.ForeColor = System.Drawing.SystemColors.Control;
			this.About_ThisCorporation.Location = new System.Drawing.Point(17, 176);
			this.About_ThisCorporation.Name = "About_ThisCorporation";
			this.About_ThisCorporation.Size = new System.Drawing.Size(207, 22);
			this.About_ThisCorporation.Text = "Vendor.example";
			// 
			// About_ThisVersion
			// 
			this.About_ThisVersion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.About_ThisVersion.ForeColor = System.Drawing.SystemColors.Control;
			this.About_ThisVersion.Location = new System.Drawing.Point(21, 65);
			this.About_ThisVersion.Name = "About_ThisVersion";
			this.About_ThisVersion.Size = new System.Drawing.Size(207, 27);
			this.About_ThisVersion.Text = "-";
			// 
			// About_ThisName
			// 
			this.About_ThisName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
			this.About_ThisName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.About_ThisName.Location = new System.Drawing.Point(11, 17);
			this.About_ThisName.Name = "About_ThisName";
			this.About_ThisName.Size = new System.Drawing.Size(216, 23);
			this.About_ThisName.TabIndex = 11;
			this.About_ThisName.Text = "PocketSkyView";
			this.About_ThisName.Click += new System.EventHandler(this.About_ThisName_Click);
			// 
			// WorkListDisplayTimer
			// 
			this.WorkListDisplayTimer.Enabled = true;
			this.WorkListDisplayTimer.Tick += new System.EventHandler(this.WorkListDisplayTimer_Tick);
			// 
			// AuthorListDisplayTimer
			// 
			this.AuthorListDisplayTimer.Enabled = true;
			this.AuthorListDisplayTimer.Tick += new System.EventHandler(this.AuthorListDisplayTimer_Tick);
			// 
			// PocketSkyView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.Panel_About);
			this.Controls.Add(this.Panel_List);
			this.Controls.Add(this.Panel_Document);
			this.Controls.Add(this.Panel_Preference);
			this.Menu = this.mainMenu1;
			this.Name = "PocketSkyView";
			this.Text = "PocketSkyView";
			this.Load += new System.EventHandler(this.PocketSkyView_Load);
			this.Activated += new System.EventHandler(this.PocketSkyView_Activated);
			this.GotFocus += new System.EventHandler(this.PocketSkyView_GotFocus);
			this.Panel_Preference.ResumeLayout(false);
			this.Panel_Document.ResumeLayout(false);
			this.Panel_List.ResumeLayout(false);
			this.Panel_ListControl.ResumeLayout(false);
			this.Panel_About.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// アプリケーションのメインエントリ ポイントです。
		/// </summary>

		static void Main()
		{
			// Blocks until the form closes.
			System.Windows.Forms.Application.Run(new PocketSkyView());
		}

		/// <summary>
		/// Appends the anchor to the help file name. For example, ShowHelp("010402000000") passes
		/// ThisHelpFileName + "#010402000000", and an empty anchor becomes "#main_contents".
		/// Calling Equals on a null anchor would throw.
		/// </summary>
		private void ShowHelp(string anchor)
		{
			if (anchor.Equals(String.Empty))
			{
				Process.Start( ThisHelpViewerPath, ThisHelpFileName + "#main_contents", false );
			}
			else
			{
				Process.Start( ThisHelpViewerPath, ThisHelpFileName + "#" + anchor, false );
			}
		}

		/// <summary>
		/// Opens the help at its main anchor; each handler after this one passes its own fixed
		/// anchor string instead.
		/// </summary>
		private void HelpButton_Click(object sender, System.EventArgs e)
		{
			ShowHelp("");
		}
		private void XMLDataFolderPath_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010401000000");
		}

		private void TargetURLSelector_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010402000000");
		}

		private void AuthorIndexURL_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010403000000");
		}

		private void WorkFileType_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010404000000");
		}

		private void ApplicatonSelect_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010405000000");
		}

		private void DeleteZipFile_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010406000000");
		}

		private void DownLoadAuthorNameFolder_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010407000000");
		}

		private void DownLoadWorkNameFile_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010408000000");
		}

		private void List_Help_Click(object sender, System.EventArgs e)
		{
			ShowHelp("010302000000");
		}
		#region Pocket PC 専用
		/// <summary>
		/// Pocket PC menus. Only the author and work menus are assigned to the list views'
		/// ContextMenu property. The two file-type menus are shown only through
		/// ShowContextMenu_SelectDownLoadWorkFileType and ShowContextMenu_SelectOpenWorkFileType.
		/// </summary>
		private void Initialize()
		{
			#region ContextMenu : 保存するファイルリンクが複数あった場合
			ContextMenu_SelectOpenWorkFileType = new ContextMenu();
			ContextMenu_SelectOpenWorkFileType_Text = new MenuItem();
			ContextMenu_SelectOpenWorkFileType_Ruby = new MenuItem();
			ContextMenu_SelectOpenWorkFileType_HTML = new MenuItem();
			ContextMenu_SelectOpenWorkFileType_EBK = new MenuItem();
			ContextMenu_SelectOpenWorkFileType_PDF = new MenuItem();
			// The Add order fixes the item indices 0 to 4 as Text, Ruby, HTML, EBK and PDF, which
			// SelectOpenFileType relies on when it enables items by number.
			ContextMenu_SelectOpenWorkFileType.MenuItems.Add(ContextMenu_SelectOpenWorkFileType_Text);
			ContextMenu_SelectOpenWorkFileType.MenuItems.Add(ContextMenu_SelectOpenWorkFileType_Ruby);
			ContextMenu_SelectOpenWorkFileType.MenuItems.Add(ContextMenu_SelectOpenWorkFileType_HTML);
			ContextMenu_SelectOpenWorkFileType.MenuItems.Add(ContextMenu_SelectOpenWorkFileType_EBK);
			ContextMenu_SelectOpenWorkFileType.MenuItems.Add(ContextMenu_SelectOpenWorkFileType_PDF);
			// Text
			ContextMenu_SelectOpenWorkFileType_Text.Text = "ルビなしテキスト";
			ContextMenu_SelectOpenWorkFileType_Text.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_Text_Click);
			// Ruby
			ContextMenu_SelectOpenWorkFileType_Ruby.Text = "ルビ付きテキスト";
			ContextMenu_SelectOpenWorkFileType_Ruby.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_Ruby_Click);
			// HTML
			ContextMenu_SelectOpenWorkFileType_HTML.Text = "HTML ファイル";
			ContextMenu_SelectOpenWorkFileType_HTML.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_HTML_Click);
			// EBK
			ContextMenu_SelectOpenWorkFileType_EBK.Text = "エキスパンドブック";
			ContextMenu_SelectOpenWorkFileType_EBK.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_EBK_Click);
			// PDF
			ContextMenu_SelectOpenWorkFileType_PDF.Text = "PDF ファイル";
			ContextMenu_SelectOpenWorkFileType_PDF.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_PDF_Click);
			#endregion
			#region ContextMenu : 保存するファイルリンクが複数あった場合
			ContextMenu_SelectDownLoadWorkFileType = new ContextMenu();
			ContextMenu_SelectDownLoadWorkFileType_Text = new MenuItem();
			ContextMenu_SelectDownLoadWorkFileType_Ruby = new MenuItem();
			ContextMenu_SelectDownLoadWorkFileType_HTML = new MenuItem();
			ContextMenu_SelectDownLoadWorkFileType_EBK = new MenuItem();
			ContextMenu_SelectDownLoadWorkFileType_PDF = new MenuItem();
			// Same index order, relied on by SelectWorkFileType.
			ContextMenu_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenu_SelectDownLoadWorkFileType_Text);
			ContextMenu_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenu_SelectDownLoadWorkFileType_Ruby);
			ContextMenu_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenu_SelectDownLoadWorkFileType_HTML);
			ContextMenu_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenu_SelectDownLoadWorkFileType_EBK);
			ContextMenu_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenu_SelectDownLoadWorkFileType_PDF);
			// Text
			ContextMenu_SelectDownLoadWorkFileType_Text.Text = "ルビなしテキスト";
			ContextMenu_SelectDownLoadWorkFileType_Text.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_Text_Click);
			// Ruby
			ContextMenu_SelectDownLoadWorkFileType_Ruby.Text = "ルビ付きテキスト";
			ContextMenu_SelectDownLoadWorkFileType_Ruby.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_Ruby_Click);
			// HTML
			ContextMenu_SelectDownLoadWorkFileType_HTML.Text = "HTML ファイル";
			ContextMenu_SelectDownLoadWorkFileType_HTML.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_HTML_Click);
			// EBK
			ContextMenu_SelectDownLoadWorkFileType_EBK.Text = "エキスパンドブック";
			ContextMenu_SelectDownLoadWorkFileType_EBK.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_EBK_Click);
			// PDF
			ContextMenu_SelectDownLoadWorkFileType_PDF.Text = "PDF ファイル";
			ContextMenu_SelectDownLoadWorkFileType_PDF.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_PDF_Click);
			#endregion
			#region ContextMenu : AuthorList
			ContextMenu_ActionAuthor = new ContextMenu();
			ContextMenu_ActionAuthor_GetWorksFile = new MenuItem();
			ContextMenu_ActionAuthor_Delete = new MenuItem();
			ContextMenu_ActionAuthor.MenuItems.Add(ContextMenu_ActionAuthor_GetWorksFile);
			ContextMenu_ActionAuthor.MenuItems.Add(ContextMenu_ActionAuthor_Delete);
			ContextMenu_ActionAuthor_GetWorksFile.Text = "受信";
			ContextMenu_ActionAuthor_GetWorksFile.Click += new EventHandler(ContextMenu_ActionAuthor_GetWorksFile_Click);
			ContextMenu_ActionAuthor_Delete.Text = "削除";
			ContextMenu_ActionAuthor_Delete.Click += new EventHandler(ContextMenu_ActionAuthor_Delete_Click);
			// Assigning the menu to the list lets the list view show it itself, as well as through
			// ShowContextMenu_AuthorList.
			AuthorList.ContextMenu = ContextMenu_ActionAuthor;
			#endregion
			#region ContextMenu : WorkList
			ContextMenu_ActionWork = new ContextMenu();
			ContextMenu_ActionWork_Open = new MenuItem();
			ContextMenu_ActionWork_GetWorkCard = new MenuItem();
			ContextMenu_ActionWork_Delete = new MenuItem();
			ContextMenu_ActionWork.MenuItems.Add(ContextMenu_ActionWork_Open);
			ContextMenu_ActionWork.MenuItems.Add(ContextMenu_ActionWork_GetWorkCard);
			ContextMenu_ActionWork.MenuItems.Add(ContextMenu_ActionWork_Delete);
			ContextMenu_ActionWork_Open.Text = "開く";
			ContextMenu_ActionWork_Open.Click += new EventHandler(ContextMenu_ActionWork_Open_Click);
			ContextMenu_ActionWork_GetWorkCard.Text = "受信";
			ContextMenu_ActionWork_GetWorkCard.Click += new EventHandler(ContextMenu_ActionWork_GetWorkCard_Click);
			ContextMenu_ActionWork_Delete.Text = "削除";
			ContextMenu_ActionWork_Delete.Click += new EventHandler(ContextMenu_ActionWork_Delete_Click);
			WorkList.ContextMenu = ContextMenu_ActionWork;
			#endregion
		}
		#endregion
		#region Smart Phone, Pocket PC 共用
		/// <summary>
		/// Builds the ContextMenuSP equivalents and wires them to the same handlers as the Pocket
		/// PC menus, so both platforms share one action path.
		/// </summary>
		private void InitializeSP()
		{
			#region ContextMenu : 保存するファイルリンクが複数あった場合
			ContextMenuSP_SelectOpenWorkFileType = new SybeVo.Windows.Forms.ContextMenuSP();
			ContextMenuSP_SelectOpenWorkFileType_Text = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectOpenWorkFileType_Ruby = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectOpenWorkFileType_HTML = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectOpenWorkFileType_EBK = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectOpenWorkFileType_PDF = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectOpenWorkFileType.MenuItems.Add(ContextMenuSP_SelectOpenWorkFileType_Text);
			ContextMenuSP_SelectOpenWorkFileType.MenuItems.Add(ContextMenuSP_SelectOpenWorkFileType_Ruby);
			ContextMenuSP_SelectOpenWorkFileType.MenuItems.Add(ContextMenuSP_SelectOpenWorkFileType_HTML);
			ContextMenuSP_SelectOpenWorkFileType.MenuItems.Add(ContextMenuSP_SelectOpenWorkFileType_EBK);
			ContextMenuSP_SelectOpenWorkFileType.MenuItems.Add(ContextMenuSP_SelectOpenWorkFileType_PDF);
			// Text
			ContextMenuSP_SelectOpenWorkFileType_Text.Text = "ルビなしテキスト";
			ContextMenuSP_SelectOpenWorkFileType_Text.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_Text_Click);
			// Ruby
			ContextMenuSP_SelectOpenWorkFileType_Ruby.Text = "ルビ付きテキスト";
			ContextMenuSP_SelectOpenWorkFileType_Ruby.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_Ruby_Click);
			// HTML
			ContextMenuSP_SelectOpenWorkFileType_HTML.Text = "HTML ファイル";
			ContextMenuSP_SelectOpenWorkFileType_HTML.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_HTML_Click);
			// EBK
			ContextMenuSP_SelectOpenWorkFileType_EBK.Text = "エキスパンドブック";
			ContextMenuSP_SelectOpenWorkFileType_EBK.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_EBK_Click);
			// PDF
			ContextMenuSP_SelectOpenWorkFileType_PDF.Text = "PDF ファイル";
			ContextMenuSP_SelectOpenWorkFileType_PDF.Click += new EventHandler(ContextMenu_SelectOpenWorkFileType_PDF_Click);
			// After a file-type menu closes, focus goes back to WorkList, because both file-type
			// menus are opened from work actions.
			ContextMenuSP_SelectOpenWorkFileType.Closed += delegate
			{
				WorkList.Focus();
			};
			#endregion
			#region ContextMenu : 保存するファイルリンクが複数あった場合
			ContextMenuSP_SelectDownLoadWorkFileType = new SybeVo.Windows.Forms.ContextMenuSP();
			ContextMenuSP_SelectDownLoadWorkFileType_Text = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectDownLoadWorkFileType_Ruby = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectDownLoadWorkFileType_HTML = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectDownLoadWorkFileType_EBK = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectDownLoadWorkFileType_PDF = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenuSP_SelectDownLoadWorkFileType_Text);
			ContextMenuSP_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenuSP_SelectDownLoadWorkFileType_Ruby);
			ContextMenuSP_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenuSP_SelectDownLoadWorkFileType_HTML);
			ContextMenuSP_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenuSP_SelectDownLoadWorkFileType_EBK);
			ContextMenuSP_SelectDownLoadWorkFileType.MenuItems.Add(ContextMenuSP_SelectDownLoadWorkFileType_PDF);
			// Text
			ContextMenuSP_SelectDownLoadWorkFileType_Text.Text = "ルビなしテキスト";
			ContextMenuSP_SelectDownLoadWorkFileType_Text.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_Text_Click);
			// Ruby
			ContextMenuSP_SelectDownLoadWorkFileType_Ruby.Text = "ルビ付きテキスト";
			ContextMenuSP_SelectDownLoadWorkFileType_Ruby.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_Ruby_Click);
			// HTML
			ContextMenuSP_SelectDownLoadWorkFileType_HTML.Text = "HTML ファイル";
			ContextMenuSP_SelectDownLoadWorkFileType_HTML.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_HTML_Click);
			// EBK
			ContextMenuSP_SelectDownLoadWorkFileType_EBK.Text = "エキスパンドブック";
			ContextMenuSP_SelectDownLoadWorkFileType_EBK.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_EBK_Click);
			// PDF
			ContextMenuSP_SelectDownLoadWorkFileType_PDF.Text = "PDF ファイル";
			ContextMenuSP_SelectDownLoadWorkFileType_PDF.Click += new EventHandler(ContextMenu_SelectDownLoadWorkFileType_PDF_Click);
			ContextMenuSP_SelectDownLoadWorkFileType.Closed += delegate
			{
				WorkList.Focus();
			};
			#endregion
			#region ContextMenu : AuthorList
			ContextMenuSP_ActionAuthor = new SybeVo.Windows.Forms.ContextMenuSP();
			ContextMenuSP_ActionAuthor_GetWorksFile = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_ActionAuthor_Delete = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_ActionAuthor.MenuItems.Add(ContextMenuSP_ActionAuthor_GetWorksFile);
			ContextMenuSP_ActionAuthor.MenuItems.Add(ContextMenuSP_ActionAuthor_Delete);
			ContextMenuSP_ActionAuthor_GetWorksFile.Text = "受信";
			ContextMenuSP_ActionAuthor_GetWorksFile.Click += new EventHandler(ContextMenu_ActionAuthor_GetWorksFile_Click);
			ContextMenuSP_ActionAuthor_Delete.Text = "削除";
			ContextMenuSP_ActionAuthor_Delete.Click += new EventHandler(ContextMenu_ActionAuthor_Delete_Click);
			// Returns focus to AuthorList so arrow-key navigation continues after the menu closes.
			ContextMenuSP_ActionAuthor.Closed += delegate
			{
				AuthorList.Focus();
			};
			#endregion
			#region ContextMenu : WorkList
			ContextMenuSP_ActionWork = new SybeVo.Windows.Forms.ContextMenuSP();
			ContextMenuSP_ActionWork_Open = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_ActionWork_GetWorkCard = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_ActionWork_Delete = new SybeVo.Windows.Forms.ContextMenuItem();
			ContextMenuSP_ActionWork.MenuItems.Add(ContextMenuSP_ActionWork_Open);
			ContextMenuSP_ActionWork.MenuItems.Add(ContextMenuSP_ActionWork_GetWorkCard);
			ContextMenuSP_ActionWork.MenuItems.Add(ContextMenuSP_ActionWork_Delete);
			ContextMenuSP_ActionWork_Open.Text = "開く";
			ContextMenuSP_ActionWork_Open.Click += new EventHandler(ContextMenu_ActionWork_Open_Click);
			ContextMenuSP_ActionWork_GetWorkCard.Text = "受信";
			ContextMenuSP_ActionWork_GetWorkCard.Click += new EventHandler(ContextMenu_ActionWork_GetWorkCard_Click);
			ContextMenuSP_ActionWork_Delete.Text = "削除";
			ContextMenuSP_ActionWork_Delete.Click += new EventHandler(ContextMenu_ActionWork_Delete_Click);
			ContextMenuSP_ActionWork.Closed += delegate
			{
				WorkList.Focus();
			};
			#endregion
		}

		/// <summary>
		/// AuthorList.Location is relative to Panel_List. That panel sits at (0, 0) on the form, so
		/// the menu opens at the list's top-left corner.
		/// </summary>
		private void ShowContextMenu_AuthorList()
		{
			if (PlatformInfo == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				ContextMenu_ActionAuthor.Show( this, AuthorList.Location );
			}
			else
			{
				ContextMenuSP_ActionAuthor.Show( this, AuthorList.Location );
			}
		}

		private void ShowContextMenu_WorkList()
		{
			if (PlatformInfo == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				ContextMenu_ActionWork.Show( this, WorkList.Location );
			}
			else
			{
				ContextMenuSP_ActionWork.Show( this, WorkList.Location );
			}
		}

		/// <summary>
		/// The Pocket PC menu opens over WorkList; the ContextMenuSP version opens at the form
		/// origin.
		/// </summary>
		private void ShowContextMenu_SelectDownLoadWorkFileType()
		{
			if (PlatformInfo == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				ContextMenu_SelectDownLoadWorkFileType.Show( this, WorkList.Location );
			}
			else
			{
				ContextMenuSP_SelectDownLoadWorkFileType.Show( this, new Point( 0, 0 ) );
			}
		}

		private void ShowContextMenu_SelectOpenWorkFileType()
		{
			if (PlatformInfo == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				ContextMenu_SelectOpenWorkFileType.Show( this, WorkList.Location );
			}
			else
			{
				ContextMenuSP_SelectOpenWorkFileType.Show( this, new Point( 0, 0 ) );
			}
		}

		/// <summary>
		/// The index must follow the Add order in Initialize and InitializeSP: 0 Text, 1 Ruby, 2
		/// HTML, 3 EBK, 4 PDF.
		/// </summary>
		private void ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(int index, bool enable)
		{
			if (PlatformInfo == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				ContextMenu_SelectDownLoadWorkFileType.MenuItems[index].Enabled = enable;
			}
			else
			{
				ContextMenuSP_SelectDownLoadWorkFileType.MenuItems[index].Enabled = enable;
			}
		}

		private void ContextMenu_SelectOpenWorkFileType_ItemEnableChange(int index, bool enable)
		{
			if (PlatformInfo == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				ContextMenu_SelectOpenWorkFileType.MenuItems[index].Enabled = enable;
			}
			else
			{
				ContextMenuSP_SelectOpenWorkFileType.MenuItems[index].Enabled = enable;
			}
		}
		#endregion
		#region About
		private void GetThisPath()
		{
			// CodeBase is a URI, and Uri.LocalPath turns it into a file system path.
			ThisFullPath = new Uri( Assembly.GetExecutingAssembly().GetName().CodeBase ).LocalPath;
			ThisFileName = Path.GetFileName( ThisFullPath );
			ThisWorkDir = Path.GetDirectoryName( ThisFullPath );
			// The help file has a fixed name in the platform's Windows folder, and ShowHelp uses
			// it as-is.
			ThisHelpFileName = Path.Combine( SybeVo.GetFolderInfo.FileDialog.SHFolderInfo.GetSpecialFolderPath( SybeVo.GetFolderInfo.FileDialog.SHFolderInfo.SpecialFolderType.Windows ), "PocketSkyView-ce.html");
		}

		private void GetInfo()
		{
			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			string[] fullName = thisAssembly.FullName.Split(',');
			ThisName = fullName[0];
			ThisVersion = new Version( fullName[1].Split('=')[1] );
			ThisCulture = fullName[2].Split('=')[1];
			ThisPublicKeyToken = fullName[3].Split('=')[1];
			ThisDate = System.IO.File.GetLastWriteTime( ThisFullPath );
		}
		#endregion
		#region 初期化
		/// <summary>
		/// The extra WorkFileType handler is attached here rather than in SetParam, so SetParam's
		/// detach and reattach never remove it. When SetParam sets WorkFileType, the application
		/// controls still refresh while the Param-writing handler stays off. If Param.Read fails,
		/// defaults are loaded.
		/// </summary>
		private void PocketSkyView_Load(object sender, System.EventArgs e)
		{
			WorkFileType.SelectedIndexChanged += new EventHandler(WorkFileType_SelectedIndexChanged_ApplicationSelectStateChange);
			this.Resize += new EventHandler(PocketSkyView_Resize);
			if (! Lib.Param.Read())
			{
				Lib.Param.SetDefault();
			}
		}

		/// <summary>
		/// Unsubscribes itself so the full set-up runs only on the first activation, after Load has
		/// read Lib.Param.
		/// </summary>
		private void PocketSkyView_Activated(object sender, System.EventArgs e)
		{
			Activated -= new EventHandler(PocketSkyView_Activated);
			FormIntialize();
			SetFont();
		}

		/// <summary>
		/// Puts focus back on the list the user last worked in when the form regains focus.
		/// </summary>
		private void PocketSkyView_GotFocus(object sender, System.EventArgs e)
		{
			if (Focused_ListView != null)
			{
				Focused_ListView.Focus();
			}
		}
		#endregion

		#region 表示メッセージ
		private void UpdateMessage(string value)
		{
			PreviewLabel.Text = value;
		}
		#endregion
		#region Form の表示フォント
		private void PocketSkyView_Resize(object sender, EventArgs e)
		{
			SetForm();
		}
		#endregion
		#region Form 初期化
		private void FormIntialize()
		{
			About_ThisVersion.Text = "Ver. " + ThisVersion.ToString() + " ( " + ThisDate.ToShortDateString() + " )";

			// Param
			SetParam();

			// Form Clear
			FormClear();

			// Default
			Panel_List.Enabled = true;
		}

		/// <summary>
		/// Applies the same font to every text control. Pocket PC uses bold Tahoma; otherwise Nina
		/// is used, applied also to the ContextMenuSP menus, which exist only on that path.
		/// </summary>
		private void SetFont()
		{
			#region Pocket PC
			if (PlatformInfo == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.PocketPC)
			{
				Font font = new Font( "Tahoma", 9, FontStyle.Bold);

				// Page 1
				ContentsFolderPath_Label.Font = font;
				XMLDataFolderPath_Label.Font = font;
				TargetURLSelector.Font = font;
				TargetURLSelector_Label.Font = font;
				AuthorIndexURL.Font = font;
				AuthorIndexURL_Label.Font = font;

				// Page 2
				WorkFileType.Font = font;
				WorkFileType_Label.Font = font;
				ApplicatonSelect_Check.Font = font;
				ApplicatonSelect_ContentsPathQuoted.Font = font;
				DeleteZipFile.Font = font;
				DownLoadAuthorNameFolder.Font = font;
				DownLoadWorkNameFile.Font = font;

				// Page 3
				PreviewLabel.Font = font;
				YomiList.Font = font;
				AuthorList.Font = font;
				WorkList.Font = font;

				// Page 4
				label1.Font = font;
				About_ThisCorporation.Font = font;
				About_ThisVersion.Font = font;
				About_ThisName.Font = font;
			}
			#endregion
			#region Smart Phone
			else
			{
				Font font = new Font( "Nina", 9, FontStyle.Regular);

				// Page 1
				ContentsFolderPath_Label.Font = font;
				XMLDataFolderPath_Label.Font = font;
				TargetURLSelector.Font = font;
				TargetURLSelector_Label.Font = font;
				AuthorIndexURL.Font = font;
				AuthorIndexURL_Label.Font = font;

				// Page 2
				WorkFileType.Font = font;
				WorkFileType_Label.Font = font;
				ApplicatonSelect_Check.Font = font;
				ApplicatonSelect_ContentsPathQuoted.Font = font;
				DeleteZipFile.Font = font;
				DownLoadAuthorNameFolder.Font = font;
				DownLoadWorkNameFile.Font = font;

				// Page 3
				PreviewLabel.Font = font;
				YomiList.Font = font;
				AuthorList.Font = font;
				WorkList.Font = font;

				// Page 4
				label1.Font = font;
				About_ThisCorporation.Font = font;
				About_ThisVersion.Font = font;
				About_ThisName.Font = font;
				About_ThisUrl.Font = font;

				// ContextMenu
				ContextMenuSP_ActionAuthor.Font = font;
				ContextMenuSP_ActionWork.Font = font;
				ContextMenuSP_SelectDownLoadWorkFileType.Font = font;
				ContextMenuSP_SelectOpenWorkFileType.Font = font;
			}
			#endregion
		}
		#endregion
		#region Form の形状
		/// <summary>
		/// Recomputes the layout from the client size. With 240x268 and a 36-pixel control strip,
		/// the strip's Top is 232 and dw is 240 × 0.4 = 96. That gives WorkList (100, 4, 136, 224),
		/// YomiList (4, 4, 92, 92) and AuthorList (4, 100, 92, 128).
		/// </summary>
		protected virtual void SetForm()
		{
			int w;
			int h;
			int mergin;
			double dh, dw, dt;

			#region Form サイズ取得
			w = this.ClientSize.Width;
			h = this.ClientSize.Height;
			mergin = 4;
			#endregion

			#region Form のサイズ変更
			// All four panels share one position and size, so BringToFront alone decides which one
			// is visible. Panel_List.Width is read right after, so this resize must come first.
			Panel_About.Size				= new Size( w , h );
			Panel_Document.Size				= new Size( w , h );
			Panel_List.Size					= new Size( w , h );
			Panel_Preference.Size			= new Size( w , h );
			#endregion
			#region PanelList 内
			Panel_ListControl.Top = h - Panel_ListControl.Height;
			dh = Panel_ListControl.Top;
			dw = Panel_List.Width / 100.0 * 40.0;
			dt = w - (int)dw;
			WorkList.Bounds               = new System.Drawing.Rectangle( (int)dw + mergin, mergin, (int)dt - mergin - mergin, (int)dh - mergin - mergin );
			YomiList.Bounds               = new System.Drawing.Rectangle( mergin, mergin, (int)dw - mergin, (int)(dh / 100.0 * 40.0) );
			AuthorList.Bounds             = new System.Drawing.Rectangle( mergin, YomiList.Bottom + mergin, (int)dw - mergin, (int)dh - YomiList.Bottom - mergin - mergin );
			// List の ColumnHeader のサイズを ListView のサイズに調整 2 / 2
			YomiList.Columns[0].Width		= (int)(YomiList.Width / 100.0 * 80.0);
			AuthorList.Columns[0].Width		= (int)(AuthorList.Width / 100.0 * 80.0);
			WorkList.Columns[0].Width		= (int)(WorkList.Width / 100.0 * 80.0);
			#endregion
			#region Form.Panel.Preferences
			#region Panel.Setting
			// Each control's width is w minus twice its Left, so the right margin matches the
			// left. DataFolderPath at Left 17 becomes 240 − 34 = 206 wide.
			XMLDataFolderPath_Label.Size	= new Size( w - XMLDataFolderPath_Label.Left * 2 , XMLDataFolderPath_Label.Height );
			DataFolderPath.Size				= new Size( w - DataFolderPath.Left * 2 , DataFolderPath.Height );
			ContentsFolderPath_Label.Size	= new Size( w - ContentsFolderPath_Label.Left * 2 , ContentsFolderPath_Label.Height );
			ContentsFolderPath.Size			= new Size( w - ContentsFolderPath.Left * 2 , ContentsFolderPath.Height );
			TargetURLSelector_Label.Size	= new Size( w - TargetURLSelector_Label.Left * 2 , TargetURLSelector_Label.Height );
			TargetURLSelector.Size			= new Size( w - TargetURLSelector.Left * 2 , TargetURLSelector.Height );
			AuthorIndexURL_Label.Size		= new Size( w - AuthorIndexURL_Label.Left * 2 , AuthorIndexURL_Label.Height );
			AuthorIndexURL.Size				= new Size( w - AuthorIndexURL.Left * 2 , AuthorIndexURL.Height );
			#endregion
			#region Panel.Setting_Document
			WorkFileType_Label.Size			= new Size( w - WorkFileType_Label.Left * 2 , WorkFileType_Label.Height );
			WorkFileType.Size				= new Size( w - WorkFileType.Left * 2 , WorkFileType.Height );
			ApplicatonSelect_Check.Size		= new Size( w - ApplicatonSelect_Check.Left * 2 , ApplicatonSelect_Check.Height );
			ApplicatonSelect_ComboBox.Size = new Size( w - ApplicatonSelect_ComboBox.Left * 2 , ApplicatonSelect_ComboBox.Height );
			ApplicatonSelect_ContentsPathQuoted.Size = new Size( w - ApplicatonSelect_ContentsPathQuoted.Left * 2, ApplicatonSelect_ContentsPathQuoted.Height );
			DeleteZipFile.Size				= new Size( w - DeleteZipFile.Left * 2 , DeleteZipFile.Height );
			DownLoadAuthorNameFolder.Size	= new Size( w - DownLoadAuthorNameFolder.Left * 2 , DownLoadAuthorNameFolder.Height );
			DownLoadWorkNameFile.Size		= new Size( w - DownLoadWorkNameFile.Left * 2 , DownLoadWorkNameFile.Height );
			#endregion
			#endregion
		}
		#endregion
		#region About
		/// <summary>
		/// Any failure to start the link target is caught and ignored, so clicking shows nothing
		/// when no handler is available.
		/// </summary>
		private void About_ThisUrl_Click(object sender, System.EventArgs e)
		{
			try
			{
				SybeVo.Diagnostics.Process.Start( @"http://www.partner.example/" );
			}
				#region Else
			catch
			{
			}
			#endregion
		}

		private void About_ThisName_Click(object sender, System.EventArgs e)
		{
			try
			{
				SybeVo.Diagnostics.Process.Start( @"http://vendor.example/software/pocketskyview/" );
			}
				#region Else
			catch
			{
			}
			#endregion
		}
		/// <summary>
		/// Enabling the panel makes Panel_About_EnabledChanged disable the other three, and
		/// BringToFront shows it above them.
		/// </summary>
		private void Menu_About_Click(object sender, System.EventArgs e)
		{
			Panel_About.Enabled = true;
			About_ThisName.Focus();
			Panel_About.BringToFront();
		}
		/// <summary>
		/// Reacts only to enabling. Disabling the other panels raises their own EnabledChanged with
		/// Enabled false, and those handlers do nothing, so the calls do not cascade.
		/// </summary>
		private void Panel_About_EnabledChanged(object sender, System.EventArgs e)
		{
			Panel panel = (Panel)sender;
			if (panel.Enabled)
			{
				Panel_List.Enabled = false;
				Panel_Document.Enabled = false;
				Panel_Preference.Enabled = false;
			}
		}
		#endregion
		#region ページ表示用
		private void Menu_Exit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Returns to the list page with the remembered kana row selected and focused.
		/// </summary>
		private void Menu_View_Click(object sender, System.EventArgs e)
		{
			Panel_List.Enabled = true;
			ListView_AutoFocus( YomiList, this.YomiList_SelectedIndex );
			Panel_List.BringToFront();
		}
		private void Panel_List_EnabledChanged(object sender, System.EventArgs e)
		{
			Panel panel = (Panel)sender;
			if (panel.Enabled)
			{
				Panel_About.Enabled = false;
				Panel_Document.Enabled = false;
				Panel_Preference.Enabled = false;
			}
		}

		private void Menu_Preference_Click(object sender, System.EventArgs e)
		{
			Panel_Preference.Enabled = true;
			Panel_Preference.BringToFront();
			DataFolderPath.Focus();
		}
		private void Panel_Preference_EnabledChanged(object sender, System.EventArgs e)
		{
			Panel panel = (Panel)sender;
			if (panel.Enabled)
			{
				Panel_About.Enabled = false;
				Panel_Document.Enabled = false;
				Panel_List.Enabled = false;
			}
		}

		private void Menu_Document_Click(object sender, System.EventArgs e)
		{
			Panel_Document.Enabled = true;
			WorkFileType.Focus();
			Panel_Document.BringToFront();
		}

		private void Panel_Document_EnabledChanged(object sender, System.EventArgs e)
		{
			Panel panel = (Panel)sender;
			if (panel.Enabled)
			{
				Panel_About.Enabled = false;
				Panel_Preference.Enabled = false;
				Panel_List.Enabled = false;
			}
		}
		#endregion
		#region Menu_File
		/// <summary>
		/// Asks for confirmation and, if offline, asks again before setting the online check.
		/// GetAuthorList(true) deletes the cached index files and authors before reloading, and
		/// FormClear then rebuilds the lists from the result.
		/// </summary>
		private void Menu_AuthorIndex_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show( "作者一覧をダウンロードしますか？", "選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
				== DialogResult.Yes)
			{
				if (! Menu_Online.Checked)
				{
					if (MessageBox.Show( "現在はオフライン設定になっています。オンライン設定にしてデータを受信しますか？", "選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
					{
						return;
					}
					Menu_Online.Checked = true;
				}
				GetAuthorList( true );
				FormClear();
			}
		}

		/// <summary>
		/// Toggles the check and writes it to Lib.Param at once, so the state survives a restart.
		/// </summary>
		private void Menu_Online_Click(object sender, System.EventArgs e)
		{
			MenuItem menu = (MenuItem)sender;
			menu.Checked = menu.Checked ? false : true;
			Lib.Param.OnLine = menu.Checked;
			Lib.Param.Write();
		}
		#endregion 
		#region Preference
		private void SetParam()
		{
			// Detaches the handlers so the programmatic changes below neither write Lib.Param nor
			// open a folder or file picker; they are reattached at the end.
			DataFolderPath.SelectedIndexChanged -= new EventHandler(DataFolderPath_SelectedIndexChanged);
			ContentsFolderPath.SelectedIndexChanged -= new EventHandler(ContentsFolderPath_SelectedIndexChanged);
			TargetURLSelector.SelectedIndexChanged -= new EventHandler(TargetURLSelector_SelectedIndexChanged);
			AuthorIndexURL.SelectedIndexChanged -= new EventHandler(AuthorIndexURL_SelectedIndexChanged);
			WorkFileType.SelectedIndexChanged -= new EventHandler(WorkFileType_SelectedIndexChanged);
			ApplicatonSelect_Check.CheckStateChanged -= new EventHandler(ApplicatonSelect_Check_CheckStateChanged);
			ApplicatonSelect_Check.Click -= new EventHandler(this.ApplicatonSelect_Check_Click);

			// Item 0 shows the current folder as "name ( path ) ", and item 1 opens the picker.
			// For example, \Data\Books appears as "Books ( \Data\Books ) ".
			DataFolderPath.Items[0] = Path.GetFileName( Lib.Param.AuthorIndexDir ) + " ( " + Lib.Param.AuthorIndexDir + " ) ";
			DataFolderPath.SelectedIndex = 0;
			ContentsFolderPath.Items[0] = Path.GetFileName( Lib.Param.ContentsDir ) + " ( " + Lib.Param.ContentsDir + " ) ";
			ContentsFolderPath.SelectedIndex = 0;
			// TargetURL
			TargetURLSelector.Items.Clear();
			for (int i = 0 ; i < Lib.Param.WorksFileSiteList.Count ; i++)
			{
				TargetURLSelector.Items.Add( Lib.Param.WorksFileSiteList[i] );
			}
			// The stored index must lie within the list just loaded, or the ComboBox rejects it.
			TargetURLSelector.SelectedIndex = Lib.Param.WorksFileSiteSelectedIndex;
			// AuthorIndex
			AuthorIndexURL.Items.Clear();
			for (int i = 0 ; i < Lib.Param.AuthorIndexSiteList.Count ; i++)
			{
				AuthorIndexURL.Items.Add( Lib.Param.AuthorIndexSiteList[i] );
			}
			AuthorIndexURL.SelectedIndex = Lib.Param.AuthorIndexSiteSelectedIndex;

			// WorkFileType
			WorkFileType.SelectedIndex = Lib.Param.WorkFileType;
			// DeleteZipFile
			DeleteZipFile.Checked = Lib.Param.DeleteZipFile;
			// DownLoadAuthorNameFolder
			DownLoadAuthorNameFolder.Checked = Lib.Param.DownLoadAuthorNameFolder;
			DownLoadWorkNameFile.Checked = Lib.Param.DownLoadWorkNameFile;

			// Both delays come from Lib.Param in milliseconds, the unit of Timer.Interval.
			AuthorListDisplayTimer.Interval = Lib.Param.AuthorListDisplayTimerInterval;
			WorkListDisplayTimer.Interval = Lib.Param.WorkListDisplayTimerInterval;
			
			Menu_Online.Checked = Lib.Param.OnLine;

			DataFolderPath.SelectedIndexChanged += new EventHandler(DataFolderPath_SelectedIndexChanged);
			ContentsFolderPath.SelectedIndexChanged += new EventHandler(ContentsFolderPath_SelectedIndexChanged);
			TargetURLSelector.SelectedIndexChanged += new EventHandler(TargetURLSelector_SelectedIndexChanged);
			AuthorIndexURL.SelectedIndexChanged += new EventHandler(AuthorIndexURL_SelectedIndexChanged);
			WorkFileType.SelectedIndexChanged += new EventHandler(WorkFileType_SelectedIndexChanged);
			ApplicatonSelect_Check.CheckStateChanged += new EventHandler(ApplicatonSelect_Check_CheckStateChanged);
			ApplicatonSelect_Check.Click += new EventHandler(this.ApplicatonSelect_Check_Click);
		}

		/// <summary>
		/// Choosing item 1 opens the folder browser at WorksFileDir. On OK, the chosen folder
		/// becomes the author index, works file and work card folder all at once; on cancel, item 0
		/// keeps the old folder.
		/// </summary>
		private void DataFolderPath_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cbbSelectedFolderPath = (ComboBox)sender;

			if (cbbSelectedFolderPath.SelectedIndex.Equals(1))
			{
				FolderBrowser.SelectedPath = Lib.Param.WorksFileDir;
				if ( FolderBrowser.ShowDialog() == DialogResult.OK)
				{
					cbbSelectedFolderPath.Items[0] = Path.GetFileName( FolderBrowser.SelectedPath ) + " ( " + FolderBrowser.SelectedPath + " ) ";
					Lib.Param.AuthorIndexDir = FolderBrowser.SelectedPath;
					Lib.Param.WorksFileDir = FolderBrowser.SelectedPath;
					Lib.Param.WorkCardDir = FolderBrowser.SelectedPath;
					Lib.Param.Write();
				}
			}
			// Resetting to item 0 raises this handler again with index 0, which skips the dialog,
			// and setting the same index again raises nothing, so the re-entry stops there.
			cbbSelectedFolderPath.SelectedIndex = 0;
		}
		
		private void ContentsFolderPath_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cbbSelectedFolderPath = (ComboBox)sender;

			if (cbbSelectedFolderPath.SelectedIndex.Equals(1))
			{
				FolderBrowser.SelectedPath = Lib.Param.ContentsDir;
				if ( FolderBrowser.ShowDialog() == DialogResult.OK)
				{
					cbbSelectedFolderPath.Items[0] = Path.GetFileName( FolderBrowser.SelectedPath ) + " ( " + FolderBrowser.SelectedPath + " ) ";
					Lib.Param.ContentsDir = FolderBrowser.SelectedPath;
					Lib.Param.Write();
				}
			}
			cbbSelectedFolderPath.SelectedIndex = 0;
		}
		
		private void TargetURLSelector_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			// One site choice drives the works file, work card and contents site indices together.
			Lib.Param.WorksFileSiteSelectedIndex = comboBox.SelectedIndex;
			Lib.Param.WorkCardSiteSelectedIndex = comboBox.SelectedIndex;
			Lib.Param.ContentsSiteSelectedIndex = comboBox.SelectedIndex;
			Lib.Param.Write();
		}
		
		private void AuthorIndexURL_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Lib.Param.AuthorIndexSiteSelectedIndex = AuthorIndexURL.SelectedIndex;
			Lib.Param.Write();
		}
				
		/// <summary>
		/// After defaults are written, SetParam reloads every control with its handlers detached,
		/// so the refresh does not write again.
		/// </summary>
		private void LoadDefault_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show( "設定値を初期状態に戻しますか？", "選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				Lib.Param.SetDefault();
				Lib.Param.Write();
				SetParam();
			}
		}
		#endregion
		#region Document
		private void DataFolderPath_GotFocus(object sender, System.EventArgs e)
		{
			// DataFolderPath is the top control, and AuthorIndexURL's Down key wraps back to it,
			// so the panel scrolls to the top.
			Panel_Preference.AutoScrollPosition = new Point( 0 , 0 );
		}
		private void WorkFileType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Lib.Param.WorkFileType = ((ComboBox)sender).SelectedIndex;
			Lib.Param.Write();
		}
		#region ApplicatonSelect
		/// <summary>
		/// The last WorkFileType item stands for choosing at download time, so no single
		/// application applies and the controls are disabled. Otherwise the check is set when
		/// GetApp has a path or the quoting flag. For example, index 2 with path
		/// \Windows\viewer.exe shows "viewer.exe ( \Windows\viewer.exe ) ".
		/// </summary>
		private void WorkFileType_SelectedIndexChanged_ApplicationSelectStateChange(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			// 自分で指定するインデックスの場合
			if ((comboBox.SelectedIndex + 1) == comboBox.Items.Count)
			{
				ApplicatonSelect_Check.Enabled = false;
				ApplicatonSelect_ComboBox.Enabled = false;
				ApplicatonSelect_ComboBox.Items[0] = "";
				ApplicatonSelect_ContentsPathQuoted.Enabled = false;
				return;
			}
			ApplicatonSelect_Check.Enabled = true;
			if ((! "".Equals(Lib.Param.GetApp(comboBox.SelectedIndex).Path))
				|| Lib.Param.GetApp(comboBox.SelectedIndex).ContentsPathQuoted)
			{
				ApplicatonSelect_Check.Checked = true;
				ApplicatonSelect_ComboBox.Enabled = true;
				ApplicatonSelect_ComboBox.Items[0] = Path.GetFileName( Lib.Param.GetApp(comboBox.SelectedIndex).Path ) + " ( " + Lib.Param.GetApp(comboBox.SelectedIndex).Path + " ) ";
				ApplicatonSelect_ContentsPathQuoted.Enabled = true;
				ApplicatonSelect_ContentsPathQuoted.Checked = Lib.Param.GetApp(comboBox.SelectedIndex).ContentsPathQuoted;
			}
			else
			{
				ApplicatonSelect_Check.Checked = false;
				ApplicatonSelect_ComboBox.Enabled = false;
				ApplicatonSelect_ComboBox.Items[0] = "";
				ApplicatonSelect_ContentsPathQuoted.Enabled = false;
				ApplicatonSelect_ContentsPathQuoted.Checked = false;
			}
			// Leaves the combo on item 0; the SelectedIndexChanged this raises only resets the
			// index again.
			ApplicatonSelect_ComboBox.SelectedIndex = 0;
		}
		/// <summary>
		/// Only enables or disables the related controls; saving to Lib.Param happens in the Click
		/// handler.
		/// </summary>
		private void ApplicatonSelect_Check_CheckStateChanged(object sender, System.EventArgs e)
		{
			CheckBox checkBox = (CheckBox)sender;
			// アプリケーションを選択する場合
			if (checkBox.Checked)
			{
				ApplicatonSelect_ComboBox.Enabled = true;
				ApplicatonSelect_ContentsPathQuoted.Enabled = true;
			}
			else
			{
				ApplicatonSelect_ComboBox.Enabled = false;
				ApplicatonSelect_ContentsPathQuoted.Enabled = false;
			}
		}
		private void ApplicatonSelect_Check_Click(object sender, System.EventArgs e)
		{
			CheckBox checkBox = (CheckBox)sender;
			if (checkBox.Checked)
			{
				if (!"".Equals(ApplicatonSelect_ComboBox.Items[0]))
				{
					// Item 0 shows "name ( path ) "; only the path is saved.
					string label = (string)ApplicatonSelect_ComboBox.Items[0];
					// For "viewer.exe ( \Windows\viewer.exe ) ", pathStart is just after the first
					// " ( ". The length minus 3 drops the trailing " ) ", leaving
					// "\Windows\viewer.exe".
					int pathStart = label.IndexOf(" ( ") + 3;
					Lib.Param.GetApp(this.WorkFileType.SelectedIndex).Path = label.Substring(pathStart, label.Length - pathStart - 3);
					Lib.Param.Write();
				}
				// The quoting flag is copied only when it is set. Unchecking the main box below
				// clears both the path and the flag.
				if (ApplicatonSelect_ContentsPathQuoted.Checked)
				{
					Lib.Param.GetApp(this.WorkFileType.SelectedIndex).ContentsPathQuoted = ApplicatonSelect_ContentsPathQuoted.Checked;
					Lib.Param.Write();
				}
			}
			else
			{
				Lib.Param.GetApp(this.WorkFileType.SelectedIndex).Path = string.Empty;
				Lib.Param.GetApp(this.WorkFileType.SelectedIndex).ContentsPathQuoted = false;
				Lib.Param.Write();
			}
		}
		/// <summary>
		/// Item 1 opens a file dialog, and the chosen program is saved under the current
		/// WorkFileType index. The dialog is disposed whatever the result, and the combo returns to
		/// item 0.
		/// </summary>
		private void ApplicatonSelect_ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			if (comboBox.SelectedIndex.Equals(1))
			{
				SybeVo.Windows.Forms.OpenFileDialog openFileDialog = new SybeVo.Windows.Forms.OpenFileDialog();
				openFileDialog.Filter = "プログラムファイル (*.exe)|*.exe|すべてのファイル (*.*)|*.*";
				openFileDialog.ReadFileIcon = true;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					Lib.Param.GetApp(this.WorkFileType.SelectedIndex).Path = openFileDialog.FileName;
					Lib.Param.Write();
					ApplicatonSelect_ComboBox.Items[0] = Path.GetFileName(openFileDialog.FileName) + " ( " + openFileDialog.FileName + " ) ";
				}
				openFileDialog.Dispose();
			}
			ApplicatonSelect_ComboBox.SelectedIndex = 0;
		}
		private void ApplicatonSelect_ContentsPathQuoted_Click(object sender, System.EventArgs e)
		{
			// Saved under the current WorkFileType index; OpenContents reads it for that file
			// type.
			Lib.Param.GetApp(this.WorkFileType.SelectedIndex).ContentsPathQuoted = this.ApplicatonSelect_ContentsPathQuoted.Checked;
			Lib.Param.Write();
		}
		#endregion
		/// <summary>
		/// Wired to CheckStateChanged, so programmatic Checked changes also write the flag.
		/// </summary>
		private void DeleteZipFile_Click(object sender, System.EventArgs e)
		{
			Lib.Param.DeleteZipFile = ((CheckBox)sender).Checked;
			Lib.Param.Write();
		}
		
		private void DownLoadAuthorNameFolder_Click(object sender, System.EventArgs e)
		{
			Lib.Param.DownLoadAuthorNameFolder = ((CheckBox)sender).Checked;
			Lib.Param.Write();
		}

		private void DownLoadWorkNameFile_Click(object sender, System.EventArgs e)
		{
			Lib.Param.DownLoadWorkNameFile = ((CheckBox)sender).Checked;
			Lib.Param.Write();
		}

		private void WorkFileType_GotFocus(object sender, System.EventArgs e)
		{
			Panel_Document.AutoScrollPosition = new Point( 0 , 0 );
		}
		#endregion
		#region List
		/// <summary>
		/// Does nothing on an empty list; otherwise index must be below Items.Count. Selecting an
		/// item that was not already selected raises that list's SelectedIndexChanged, which
		/// updates the index fields and restarts a timer.
		/// </summary>
		private void ListView_AutoFocus( ListView lv , int index )
		{
			if (lv.Items.Count == 0)
			{
				return;
			}
			lv.EnsureVisible( index );	// Item が見えるようにする
			lv.Items[index].Selected = true;
			lv.Items[index].Focused = true;
			lv.Focus();
		}
		private int GetSelectedYomi()
		{
			return YomiList_SelectedIndex;
		}
		/// <summary>
		/// Lib.Authors is indexed first by kana row, then by author position within that row.
		/// </summary>
		private Author GetSelectedAuthor()
		{
			return Lib.Authors[YomiList_SelectedIndex][AuthorList_SelectedIndex];
		}
		private Work GetSelectedWork()
		{
			return Lib.Authors[YomiList_SelectedIndex][AuthorList_SelectedIndex].Works[WorkList_SelectedIndex];
		}
		#region List Clear
		/// <summary>
		/// Reloads authors from local files only and refills the author list.
		/// YomiList_SelectedIndexChanged is then called directly, because selecting a row that is
		/// already selected raises no event, and the author timer still has to restart.
		/// </summary>
		private void FormClear()
		{
			Panel_List.BringToFront();
			AuthorList.Items.Clear();
			WorkList.Items.Clear();
			GetAuthorList( false );
			SetAuthorList();
			ListView_AutoFocus( YomiList, YomiList_SelectedIndex );
			YomiList_SelectedIndexChanged( YomiList, new System.EventArgs() );
		}
		#endregion
		#region Get AuthorList
		/// <summary>
		/// インターネットから作者の一覧を取得します
		/// </summary>
		private bool GetAuthorList( bool overwrite )
		{
			// Update repaints now, before the blocking file work, so the wait cursor and the last
			// message appear.
			Cursor.Current = Cursors.WaitCursor;
			Update();

			// データベース破棄
			if (overwrite)
			{
				DeleteAuthorIndexFile();
				Lib.Authors.Clear();
			}
			// Fallback order: import local XML. Otherwise import the HTML index, export it as XML,
			// delete the HTML and recurse. Otherwise download when online and recurse. On a first
			// run online with no files, that means a download, then HTML to XML, then an XML
			// import. Offline with no files returns false.
			Lib.Param.AuthorIndexFileName = "authorindex.xml";
			Lib.Exec = Parser_SybeVoAuthorIndex.GetInstance();
			// XML ファイルを解析し、作者リストに格納する
			if (Lib.Exists())
			{
				UpdateMessage( "解析中" );
				bool imported = Lib.Import();
				UpdateMessage( "解析終了" );
				Cursor.Current = Cursors.Default;

				return imported;
			}
			else
			{
				#region PlaceReplace
				// Lib.Exists, Import, Export, Delete and Get act on whichever file name and Exec
				// parser are currently set, so both are switched before each step.
				Lib.Param.AuthorIndexFileName = "person_all.html";
				// 変換 : person_all.html → authorindex.xml
				Lib.Exec = Parser_AozoraAuthorIndex.GetInstance();
				if (Lib.Exists())
				{
					UpdateMessage( "解析中" );
					bool imported = Lib.Import();
					Lib.Param.AuthorIndexFileName = "authorindex.xml";
					Lib.Exec = Parser_SybeVoAuthorIndex.GetInstance();
					if (Lib.Export())
					{
						Lib.Param.AuthorIndexFileName = "person_all.html";
						Lib.Delete();
						Lib.Param.AuthorIndexFileName = "authorindex.xml";
						// Recurses so the XML branch now loads the freshly exported file; after a
						// failed export the authors stay as the HTML import left them.
						GetAuthorList( false );
					}
					UpdateMessage( "解析終了" );
					Cursor.Current = Cursors.Default;
					// The result returned is that of the HTML import.
					return imported;
				}
				#endregion
				else
				{
					if (! Menu_Online.Checked)
					{
						Cursor.Current = Cursors.Default;
						return false;
					}
					else if (Lib.Get( true ))
					{
						GetAuthorList( false );
						Cursor.Current = Cursors.Default;
						return true;
					}
					Cursor.Current = Cursors.Default;
					return false;
				}
			}
		}
		/// <summary>
		/// Sets the name and parser before each Delete so both index forms are removed. It leaves
		/// the HTML name and parser set, which GetAuthorList overwrites next.
		/// </summary>
		private bool DeleteAuthorIndexFile()
		{
			// XML データの削除
			Lib.Param.AuthorIndexFileName = "authorindex.xml";
			Lib.Exec = Parser_SybeVoAuthorIndex.GetInstance();
			Lib.Delete();

			// htmlファイルの削除
			Lib.Param.AuthorIndexFileName = "person_all.html";
			Lib.Exec = Parser_AozoraAuthorIndex.GetInstance();
			Lib.Delete();

			return true;
		}
		#endregion
		#region Set AuthorList
		private void SetAuthorList()
		{
			Cursor.Current = Cursors.WaitCursor;
			AuthorList.Items.Clear();
			// BeginUpdate and EndUpdate hold repainting until all names for the current kana row
			// are added.
			AuthorList.BeginUpdate();
			int yomArrayIndex = GetSelectedYomi();
			for ( int i = 0; i < Lib.Authors[yomArrayIndex].Count ; i++ )
			{
				AuthorList.Items.Add(new ListViewItem( Lib.Authors[yomArrayIndex][i].Name ));
			}
			AuthorList.EndUpdate();
			Cursor.Current = Cursors.Default;
		}
		#endregion
		#region Get WorkList
		/// <summary>
		/// Per-author version of the same chain: a set ReadFinish returns at once; then local XML,
		/// then local HTML converted to XML, then a download when online. A failed XML import
		/// deletes that file, retries without overwrite, and returns false. The HTML branch returns
		/// true whether or not its import succeeded.
		/// </summary>
		private bool GetWorksFile( bool overwrite )
		{
			Cursor.Current = Cursors.WaitCursor;
			Update();
			Author author = GetSelectedAuthor();
			// 上書きの場合
			// Offline nothing could replace the cache, so it is kept.
			if (overwrite && Menu_Online.Checked)
			{
				DeleteWorksFile();
				author.Works.Clear();
				// 下請け作品一覧ファイル読み込みフラグをなしにする
				author.ReadFinish = false;
			}
			if (author.ReadFinish)
			{
				Cursor.Current = Cursors.Default;
				return true;
			}
			// xml 読み込みを使う
			author.Param.WorksFileConverter = Converter_SybeVoXMLWorksFile.GetInstance();
			author.Exec = Parser_SybeVoWorksFile.GetInstance();
			if (author.Exists())
			{
				UpdateMessage( "解析中" );
				if ( ! author.Import())
				{
					author.Delete();
					GetWorksFile(false);
					Cursor.Current = Cursors.Default;
					return false;
				}
				UpdateMessage( "解析終了" );
				Cursor.Current = Cursors.Default;
				return true;
			}
			// html 読み込みを使う
			author.Param.WorksFileConverter = Converter_AozoraHTMLWorksFile.GetInstance();
			author.Exec = Parser_AozoraWorksFile.GetInstance();
			if (author.Exists())
			{
				UpdateMessage( "解析中" );
				if (author.Import())
				{
					// html → xml を変換
					author.Param.WorksFileConverter = Converter_SybeVoXMLWorksFile.GetInstance();
					author.Exec = Parser_SybeVoWorksFile.GetInstance();
					author.Export();

					// 古い解析法されたファイルを削除する
					author.Param.WorksFileConverter = Converter_AozoraHTMLWorksFile.GetInstance();
					author.Exec = Parser_AozoraWorksFile.GetInstance();
					author.Delete();
				}
				UpdateMessage( "解析終了" );
				Cursor.Current = Cursors.Default;
				return true;
			}
			else
			{
				if (! Menu_Online.Checked)
				{
					Cursor.Current = Cursors.Default;
					return false;
				}
				else if (author.Get( true ))
				{
					GetWorksFile(false);
					Cursor.Current = Cursors.Default;
					return true;
				}
				Cursor.Current = Cursors.Default;
				return false;
			}
		}
		#endregion
		#region Delete WorkList
		/// <summary>
		/// Removes both the XML and the HTML works file of the selected author by switching the
		/// converter and parser pair before each Delete.
		/// </summary>
		private bool DeleteWorksFile()
		{
			Author author = GetSelectedAuthor();
			// XML データの削除
			author.Param.WorksFileConverter = Converter_SybeVoXMLWorksFile.GetInstance();
			author.Exec = Parser_SybeVoWorksFile.GetInstance();
			author.Delete();

			// htmlファイルの削除
			author.Param.WorksFileConverter = Converter_AozoraHTMLWorksFile.GetInstance();
			author.Exec = Parser_AozoraWorksFile.GetInstance();
			author.Delete();

			return true;
		}
		#endregion
		#region Set WorkList
		/// <summary>
		/// Shows at most 20 works on the first call. For an author with 35 works, the first call
		/// shows 20 and sets Continue_WorkList; the next call shows all 35 and clears it. With 12
		/// works, all 12 show at once. The list is always rebuilt from the first work.
		/// </summary>
		private void SetWorkList()
		{
			WorkList.Items.Clear();
			WorkList.BeginUpdate();
			Cursor.Current = Cursors.WaitCursor;
			Author author = GetSelectedAuthor();
			int size = 0;
			if (Continue_WorkList)
			{
				size = author.Works.Count;
				Continue_WorkList = false;
			}
			// 制限件数
			else if (author.Works.Count > 20)
			{
				size = 20;
				Continue_WorkList = true;
			}
			else
			{
				size = author.Works.Count;
				Continue_WorkList = false;
			}
			for ( int i = 0; i < size ; i++ )
			{
				Work work = author.Works[i];
				// 目次ファイルが未読の場合
				if (! work.ReadFinish)
				{
						work.Exec = Parser_SybeVoWorkCard.GetInstance();
						work.Param.WorkCardConverter = Converter_SybeVoXMLWorkCard.GetInstance();
						// 目次ファイルが存在する場合
						if (work.Exists())
						{
							// 読み込む
							work.Import();
						}
				}
				WorkList.Items.Add(new ListViewItem( GetWorkName( work ) ));
			}
			Cursor.Current = Cursors.Default;
			WorkList.EndUpdate();
		}

		/// <summary>
		/// Returns the name with a status mark: "○" when any document file is on the device, "☆"
		/// when a work card (HTML or XML) exists, and a full-width space otherwise, so the names
		/// line up. It leaves work.Exec and the converter on the last pair checked.
		/// </summary>
		private string GetWorkName(Work work)
		{
			work.Exec = Parser_AozoraWorkCard.GetInstance();
			// With no argument, ExistsContents returns a WorkFileType, and None means nothing has
			// been downloaded for this work.
			bool exists = (work.ExistsContents() == SybeVo.PocketSkyView.WorkFileType.None) ? false : true;
			// 文書ファイル取得済みの場合
			if (exists)
			{
				return "○" + work.Name;
			}

			work.Param.WorkCardConverter = Converter_AozoraHTMLWorkCard.GetInstance();
			work.Exec = Parser_AozoraWorkCard.GetInstance();

			// ファイルが存在する場合
			if (work.Exists())
			{
				return "☆" + work.Name;
			}
			else
			{
				work.Param.WorkCardConverter = Converter_SybeVoXMLWorkCard.GetInstance();
				work.Exec = Parser_SybeVoWorkCard.GetInstance();
				if (work.Exists())
				{
					return "☆" + work.Name;
				}
				else
				{
					return "　" + work.Name;
				}
			}
		}
		#endregion
		#region Function 目次ファイル
		/// <summary>
		/// ファイル : 作品情報 : 作品リンク先情報を取得
		/// </summary>
		private bool GetWorkCard(bool overwrite)
		{
			Cursor.Current = Cursors.WaitCursor;
			Update();
			Work work = GetSelectedWork();
			// 上書きの場合
			// Offline nothing could replace the card, so it is kept.
			if (overwrite && Menu_Online.Checked)
			{
				DeleteWorkCard( this.WorkList_SelectedIndex );
				work.ReadFinish = false;
			}
			if (work.ReadFinish)
			{
				Cursor.Current = Cursors.Default;
				return true;
			}
			// xml 読み込みを使う
			work.Param.WorkCardConverter = Converter_SybeVoXMLWorkCard.GetInstance();
			work.Exec = Parser_SybeVoWorkCard.GetInstance();
			if (work.Exists())
			{
				UpdateMessage( "解析開始" );
				if (work.Import())
				{
					UpdateMessage( "解析終了" );
					Cursor.Current = Cursors.Default;
					return true;
				}
				else
				{
					work.Delete();
					GetWorkCard(false);
					Cursor.Current = Cursors.Default;
					return false;
				}
			}
			// 古い解析法の htmlファイルが存在する場合
			work.Param.WorkCardConverter = Converter_AozoraHTMLWorkCard.GetInstance();
			work.Exec = Parser_AozoraWorkCard.GetInstance();
			if (work.Exists())
			{
				UpdateMessage( "解析開始" );
				if (work.Import())
				{
					WorkList.Items[this.WorkList_SelectedIndex].Text = GetWorkName( work );
					work.Param.WorkCardConverter = Converter_SybeVoXMLWorkCard.GetInstance();
					work.Exec = Parser_SybeVoWorkCard.GetInstance();
					work.Export();

					// 古い解析法されたファイルを削除する
					work.Param.WorkCardConverter = Converter_AozoraHTMLWorkCard.GetInstance();
					work.Exec = Parser_AozoraWorkCard.GetInstance();
					work.Delete();
				}
				UpdateMessage( "解析終了" );
				Cursor.Current = Cursors.Default;
				return true;
			}
			else
			{
				if (! Menu_Online.Checked)
				{
					Cursor.Current = Cursors.Default;
					return false;
				}
				else if (work.Get( true ))
				{
					GetWorkCard( false );
					Cursor.Current = Cursors.Default;
					return true;
				}
				Cursor.Current = Cursors.Default;
				return false;
			}
		}
		#endregion
		#region Function 目次ファイル
		/// <summary>
		/// ファイル : 作品情報 : 作品リンク先情報を削除
		/// </summary>
		private bool DeleteWorkCard(int index)
		{
			Work work = GetSelectedAuthor().Works[index];
			work.Param.WorkCardConverter = Converter_SybeVoXMLWorkCard.GetInstance();
			work.Exec = Parser_SybeVoWorkCard.GetInstance();
			work.Delete();
			work.Param.WorkCardConverter = Converter_AozoraHTMLWorkCard.GetInstance();
			work.Exec = Parser_AozoraWorkCard.GetInstance();
			work.Delete();
			UpdateWorkName();
			return true;
		}
		#endregion
		#region Function Work ZIPファイル
		/// <summary>
		/// ファイル : 作品 : 作品情報 : テキストファイルへのリンク先情報を格納しているファイルを取得
		/// </summary>
		private bool GetContents(WorkFileType type)
		{
			Cursor.Current = Cursors.WaitCursor;
			Update();
			// The file for the requested type comes from the work; after a download, the row is
			// relabelled so its "○" mark appears.
			Work work = GetSelectedWork();

			IWorkFile file = work.GetFile(type);
			// An existing file is not downloaded again, and offline nothing is downloaded. Every
			// path through this method returns true.
			if (file.Exists())
			{
				Cursor.Current = Cursors.Default;
				return true;
			}
			else if (Menu_Online.Checked && file.Get(true))
			{
				UpdateWorkName();
				Cursor.Current = Cursors.Default;
				return true;
			}
			Cursor.Current = Cursors.Default;
			return true;
		}
		#endregion
		#region Function Work ZIPファイル
		/// <summary>
		/// ファイル : 作品 : 作品情報 : テキストファイルへのリンク先情報を格納しているファイルを削除
		/// </summary>
		private void DeleteContents(int index)
		{
			Work work = GetSelectedAuthor().Works[index];
			for (int i = 0 ; i < work.Files.Count ; i++)
			{
				work.Files[i].Delete();
				work.Files[i].DeleteDir();
			}
			UpdateWorkName();
		}
		#endregion
		#region Function WorkList の更新
		/// <summary>
		/// WorkList の更新
		/// </summary>
		private void UpdateWorkName()
		{
			WorkList.Items[this.WorkList_SelectedIndex].Text = GetWorkName(GetSelectedWork());
		}
		#endregion
		#region Function リンク先ファイル参照
		/// <summary>
		/// 選択された作品のリンク先ファイルを参照する
		/// </summary>
		/// <param name="type">参照するファイルパスの、ファイルのタイプ</param>
		private void OpenContents(WorkFileType type)
		{
			Work work = GetSelectedWork();
			string exec = Lib.Param.GetApp( type ).Path;
			// 解凍ファイルが存在しない場合
			if ( ! work.ExistsContents(type) )
			{
				return;
			}
			else
			{
				IWorkFile file = null;
				try
				{
					file = work.GetFile(type);
				}
				#region Else
				catch
				{
					return;
				}
				#endregion
				string nowShowPath = string.Empty;
				#region ZipFileなら解凍する
				if ( file.IsZipped() )
				{
					if (! file.ExistsDir())
					{
						bool extracted = file.Extract();
						if (! extracted)
						{
							MessageBox.Show(@"展開に失敗しました : " + file.FileName);
							return;
						}
					}
					// ZIP ファイルの削除
					if (Lib.Param.DeleteZipFile)
					{
						if (! file.Delete())
						{
							MessageBox.Show(@"ZIP ファイルの削除に失敗しました : " + file.FileName);
						}
					}
					nowShowPath = file.GetExtractedFileName();
				}
				else
				{
					nowShowPath = file.FullPath;
				}
				#endregion

				if (Lib.Param.GetApp(type).ContentsPathQuoted)
				{
					// Wraps the path in double quotes, so \Docs\a b.txt becomes "\Docs\a b.txt"
					// for applications that split arguments on spaces.
					nowShowPath = @"""" + nowShowPath + @"""";
				}
				try
				{
					if ("".Equals(exec))
					{
						Process.Start( nowShowPath );
					}
					else
					{
						Process.Start( exec , nowShowPath );
					}
				}
					#region Else
				catch
				{
					MessageBox.Show("ファイルを開けませんでした");
				}
				#endregion
			}
		}
		#endregion
		#region Function 実行ボタン
		/// <summary>
		/// 受信の場合の解析処理
		/// </summary>
		private void ActionAuthor_GetWorksFile()
		{
			// Overwrite is true, so when online the cached works file is replaced before the list
			// is rebuilt.
			GetWorksFile(true);
			SetWorkList();
		}
		
		/// <summary>
		/// 削除の場合の解析処理
		/// </summary>
		private void ActionAuthor_Delete()
		{
			Author author = GetSelectedAuthor();
			for (int i = 0 ; i < author.Works.Count ; i++)
			{
				DeleteContents(i);
				DeleteWorkCard(i);
			}
			DeleteWorksFile();
			author.DeleteDir();
			author.Works.Clear();
			author.ReadFinish = false;
			// List のクリア
			WorkList.Items.Clear();
		}
		
		/// <summary>
		/// 受信の場合の解析処理
		/// </summary>
		private void ActionWork_GetWorkCard(bool overwrite)
		{
			GetWorkCard(overwrite);
			UpdateWorkName();
			
			Work work = GetSelectedWork();
			WorkFileType type = GetWorkFileType();
			if (type == SybeVo.PocketSkyView.WorkFileType.Select)
			{
				SelectWorkFileType(work);
				return;
			}
			if ((work.FilesType() & type) == type)
			{
				GetContents( type );
			}
			else
			{
				SelectWorkFileType( work );
			}
		}
		
		/// <summary>
		/// 削除の場合の解析処理
		/// </summary>
		private void ActionWork_Delete()
		{
			DeleteContents(WorkList_SelectedIndex);
			DeleteWorkCard(WorkList_SelectedIndex);
			// Clearing ReadFinish makes the next open go through the receive path again.
			GetSelectedWork().ReadFinish = false;
		}
		
		/// <summary>
		/// 開く場合の解析処理
		/// </summary>
		private void ActionWork_Open()
		{
			Work work = GetSelectedWork();
			// 目次ファイルが非存在の場合
			if ( ! work.ReadFinish )
			{
				ActionWork_GetWorkCard(true);
				return;
			}
			WorkFileType type = GetWorkFileType();
			if (type == SybeVo.PocketSkyView.WorkFileType.Select)
			{
				SelectOpenFileType( work );
				return;
			}
			if (work.ExistsContents(type))
			{
				OpenContents(type);
			}
			else
			{
				SelectOpenFileType( work );
			}
		}
		#endregion
		#region Function ComboBoxItem
		/// <summary>
		/// The cases must follow the item order of the WorkFileType combo set in the designer. An
		/// index of -1 or above 5 throws.
		/// </summary>
		public WorkFileType GetWorkFileType()
		{
			switch ( this.WorkFileType.SelectedIndex )
			{
				case 0 :
					return SybeVo.PocketSkyView.WorkFileType.Text;
				case 1 :
					return SybeVo.PocketSkyView.WorkFileType.Ruby;
				case 2 :
					return SybeVo.PocketSkyView.WorkFileType.HTML;
				case 3 :
					return SybeVo.PocketSkyView.WorkFileType.EBK;
				case 4 :
					return SybeVo.PocketSkyView.WorkFileType.PDF;
				case 5 :
					return SybeVo.PocketSkyView.WorkFileType.Select;
				default :
					throw new System.ApplicationException("Not supported WorkFileType");
			}
		}
		#endregion
		
		#region YomiList
		private void YomiList_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView listView = (ListView)sender;
			// A selection change that only deselects reports no indices and is ignored.
			if (listView.SelectedIndices.Count == 0)
			{
				return;
			}
			this.YomiList_SelectedIndex = listView.SelectedIndices[0];
			this.AuthorList_SelectedIndex = 0;
			Focused_ListView = listView;

			AuthorList.Items.Clear();
			// Clears the author list and restarts the delay, so scrolling through rows fills the
			// author list only once, after the timer fires.
			AuthorListDisplayTimer.Enabled = false;
			AuthorListDisplayTimer.Enabled = true;
		}

		private void YomiList_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Right:
					// Right arrow moves focus into the author list at the remembered position.
					ListView_AutoFocus( this.AuthorList, this.AuthorList_SelectedIndex );
					break;
			}
		}
		#endregion

		#region AuthorList
		/// <summary>
		/// Disables itself first, so each restart gives exactly one fill.
		/// </summary>
		private void AuthorListDisplayTimer_Tick(object sender, EventArgs e)
		{
			AuthorListDisplayTimer.Enabled = false;
			SetAuthorList();
		}

		private void AuthorList_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView listView = (ListView)sender;
			if (listView.SelectedIndices.Count == 0)
			{
				return;
			}
			// A new author resets the work index to 0, clears the works shown and restarts the
			// work timer.
			this.AuthorList_SelectedIndex = listView.SelectedIndices[0];
			this.WorkList_SelectedIndex = 0;
			Focused_ListView = listView;

			// Message 更新
			Author author = GetSelectedAuthor();
			UpdateMessage(@"作者名 : " + author.Name);
				
			WorkList.Items.Clear();
			WorkListDisplayTimer.Enabled = false;
			WorkListDisplayTimer.Enabled = true;
		}
		
		private void AuthorList_KeyDown(object sender, KeyEventArgs e)
		{
			// 表示すべき対象がない場合、キーの機能を受け付けない
			if (AuthorList.Items.Count < 1)
			{
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.Right:
					// For an unread author with 35 works, GetWorksFile loads them and SetWorkList
					// shows 20 and sets Continue_WorkList. The next check then shows all 35 before
					// focus moves to WorkList. Offline, only works already loaded are shown.
					Author author = GetSelectedAuthor();
					// 目次表示の下請け作品が未読の場合のみ受信する
					if (!author.ReadFinish && Menu_Online.Checked)
					{
						if (GetWorksFile( false ))
						{
							SetWorkList();
						}
					}
					// 作品名取得を継続する場合
					if (Continue_WorkList)
					{
						SetWorkList();
					}
					ListView_AutoFocus( this.WorkList, this.WorkList_SelectedIndex );
					break;
				case Keys.Left:
					ListView_AutoFocus( this.YomiList, this.YomiList_SelectedIndex );
					break;
				case Keys.Return:
					// Return opens the receive/delete menu for the selected author.
					ShowContextMenu_AuthorList();
					break;
			}
		}
		#endregion

		#region WorkList
		/// <summary>
		/// After the delay, loads the author's local XML works file if the author is unread,
		/// without downloading, then fills the work list. Nothing is done when Lib.Authors is
		/// empty.
		/// </summary>
		private void WorkListDisplayTimer_Tick(object sender, EventArgs e)
		{
			WorkListDisplayTimer.Enabled = false;
			if (Lib.Authors.Count < 1)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			Author author = GetSelectedAuthor();
			if (! author.ReadFinish)
			{
				author.Exec = Parser_SybeVoWorksFile.GetInstance();
				author.Param.WorksFileConverter = Converter_SybeVoXMLWorksFile.GetInstance();
				if (author.Exists())
				{
					author.Import();
				}
			}
			Cursor.Current = Cursors.Default;
			SetWorkList();
		}
		
		private void WorkList_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView listView = (ListView)sender;
			if (listView.SelectedIndices.Count == 0)
			{
				return;
			}
			// Records the index that GetSelectedWork and UpdateWorkName use, and shows the work's
			// name in the status label.
			this.WorkList_SelectedIndex = listView.SelectedIndices[0];
			Focused_ListView = listView;

			// Message 更新
			Work work = GetSelectedWork();
			UpdateMessage(@"作品名 : " + work.Name);
		}
		
		private void WorkList_KeyDown(object sender, KeyEventArgs e)
		{
			// 表示すべき対象がない場合、キーの機能を受け付けない
			if (WorkList.Items.Count < 1)
			{
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.Right:
					// Right and Return both open the action menu, and Left returns to the author
					// list.
					ShowContextMenu_WorkList();
					break;
				case Keys.Left:
					ListView_AutoFocus( this.AuthorList, this.AuthorList_SelectedIndex );
					break;
				case Keys.Return:
					ShowContextMenu_WorkList();
					break;
			}
		}

		/// <summary>
		/// When the list was cut at 20, gaining focus shows the rest and reselects the remembered
		/// row.
		/// </summary>
		private void WorkList_GotFocus(object sender, EventArgs e)
		{
			// 作品名取得を継続する場合のみ一覧を更新する
			if (! Continue_WorkList)
			{
				return;
			}
			SetWorkList();
			ListView listView = (ListView)sender;
			ListView_AutoFocus( listView, this.WorkList_SelectedIndex );

			// Message 更新
			Work work = GetSelectedWork();
			UpdateMessage(@"作品名 : " + work.Name);
		}
		#endregion
		#endregion
		#region List
		#region Author
		// ContextMenu_ActionAuthor Event
		private void ContextMenu_ActionAuthor_GetWorksFile_Click(object sender, System.EventArgs e)
		{
			// 表示すべき対象がない場合、コンテキストは処理を行わない
			if (AuthorList.Items.Count < 1)
			{
				return;
			}
			ActionAuthor_GetWorksFile();
		}
		// ContextMenu_ActionAuthor Event
		private void ContextMenu_ActionAuthor_Delete_Click(object sender, System.EventArgs e)
		{
			// 表示すべき対象がない場合、コンテキストは処理を行わない
			if (AuthorList.Items.Count < 1)
			{
				return;
			}
			// Asks before deleting, because ActionAuthor_Delete also removes every downloaded file
			// of the author.
			if (MessageBox.Show( "この作者を削除しますか？ ( ダウンロードしたファイルも削除します )", "選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			Update();
			ActionAuthor_Delete();
			Cursor.Current = Cursors.Default;
			ListView_AutoFocus(AuthorList, this.AuthorList_SelectedIndex);
		}
		#endregion
		#region Work
		// ContextMenu_ActionWork Event
		private void ContextMenu_ActionWork_GetWorkCard_Click(object sender, System.EventArgs e)
		{
			// 表示すべき対象がない場合、コンテキストは処理を行わない
			if (WorkList.Items.Count < 1)
			{
				return;
			}
			ActionWork_GetWorkCard(true);
		}

		// ContextMenu_ActionWork Event
		private void ContextMenu_ActionWork_Open_Click(object sender, System.EventArgs e)
		{
			// 表示すべき対象がない場合、コンテキストは処理を行わない
			if (WorkList.Items.Count < 1)
			{
				return;
			}
			ActionWork_Open();
		}
		// ContextMenu_ActionWork Event
		private void ContextMenu_ActionWork_Delete_Click(object sender, System.EventArgs e)
		{
			// 表示すべき対象がない場合、コンテキストは処理を行わない
			if (WorkList.Items.Count < 1)
			{
				return;
			}
			// Asks before deleting, because ActionWork_Delete removes the work's documents and
			// card.
			if (MessageBox.Show( "この作品を削除しますか？ ( ダウンロードしたファイルも削除します )", "選択", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			Update();
			ActionWork_Delete();
			Cursor.Current = Cursors.Default;
			ListView_AutoFocus( this.WorkList, this.WorkList_SelectedIndex );
		}
		#region ダウンロード
		// ContextMenu_SelectDownLoadWorkFileType 処理部分
		private void SelectWorkFileType( Work work )
		{
			ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(0, false);
			ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(1, false);
			ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(2, false);
			ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(3, false);
			ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(4, false);
			WorkFileType fileType = work.FilesType();
			if ((fileType & SybeVo.PocketSkyView.WorkFileType.Text) == SybeVo.PocketSkyView.WorkFileType.Text)
			{
				ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(0, true);
			}
			if ((fileType & SybeVo.PocketSkyView.WorkFileType.Ruby) == SybeVo.PocketSkyView.WorkFileType.Ruby)
			{
				ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(1, true);
			}
			if ((fileType & SybeVo.PocketSkyView.WorkFileType.HTML) == SybeVo.PocketSkyView.WorkFileType.HTML)
			{
				ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(2, true);
			}
			if ((fileType & SybeVo.PocketSkyView.WorkFileType.EBK) == SybeVo.PocketSkyView.WorkFileType.EBK)
			{
				ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(3, true);
			}
			if ((fileType & SybeVo.PocketSkyView.WorkFileType.PDF) == SybeVo.PocketSkyView.WorkFileType.PDF)
			{
				ContextMenu_SelectDownLoadWorkFileType_ItemEnableChange(4, true);
			}

			ShowContextMenu_SelectDownLoadWorkFileType();
		}
		// ContextMenu_SelectDownLoadWorkFileType Event
		private void ContextMenu_SelectDownLoadWorkFileType_Text_Click(object sender, System.EventArgs e)
		{
			// Each download menu item fetches its own type for the selected work.
			GetContents( SybeVo.PocketSkyView.WorkFileType.Text );
		}
		// ContextMenu_SelectDownLoadWorkFileType Event
		private void ContextMenu_SelectDownLoadWorkFileType_Ruby_Click(object sender, System.EventArgs e)
		{
			GetContents( SybeVo.PocketSkyView.WorkFileType.Ruby );
		}
		// ContextMenu_SelectDownLoadWorkFileType Event
		private void ContextMenu_SelectDownLoadWorkFileType_HTML_Click(object sender, System.EventArgs e)
		{
			GetContents( SybeVo.PocketSkyView.WorkFileType.HTML );
		}
		// ContextMenu_SelectDownLoadWorkFileType Event
		private void ContextMenu_SelectDownLoadWorkFileType_EBK_Click(object sender, System.EventArgs e)
		{
			GetContents( SybeVo.PocketSkyView.WorkFileType.EBK );
		}
		// ContextMenu_SelectDownLoadWorkFileType Event
		private void ContextMenu_SelectDownLoadWorkFileType_PDF_Click(object sender, System.EventArgs e)
		{
			GetContents( SybeVo.PocketSkyView.WorkFileType.PDF );
		}
		#endregion
		#region 開く
		// ContextMenu_SelectOpenWorkFileType処理部分
		private void SelectOpenFileType(Work work)
		{
			ContextMenu_SelectOpenWorkFileType_ItemEnableChange(0, false);
			ContextMenu_SelectOpenWorkFileType_ItemEnableChange(1, false);
			ContextMenu_SelectOpenWorkFileType_ItemEnableChange(2, false);
			ContextMenu_SelectOpenWorkFileType_ItemEnableChange(3, false);
			ContextMenu_SelectOpenWorkFileType_ItemEnableChange(4, false);
			if (work.ExistsContents(SybeVo.PocketSkyView.WorkFileType.Text))
			{
				ContextMenu_SelectOpenWorkFileType_ItemEnableChange(0, true);
			}
			if (work.ExistsContents(SybeVo.PocketSkyView.WorkFileType.Ruby))
			{
				ContextMenu_SelectOpenWorkFileType_ItemEnableChange(1, true);
			}
			if (work.ExistsContents(SybeVo.PocketSkyView.WorkFileType.HTML))
			{
				ContextMenu_SelectOpenWorkFileType_ItemEnableChange(2, true);
			}
			if (work.ExistsContents(SybeVo.PocketSkyView.WorkFileType.EBK))
			{
				ContextMenu_SelectOpenWorkFileType_ItemEnableChange(3, true);
			}
			if (work.ExistsContents(SybeVo.PocketSkyView.WorkFileType.PDF))
			{
				ContextMenu_SelectOpenWorkFileType_ItemEnableChange(4, true);
			}

			ShowContextMenu_SelectOpenWorkFileType();
		}

		// ContextMenu_SelectOpenWorkFileType Event
		private void ContextMenu_SelectOpenWorkFileType_Text_Click(object sender, System.EventArgs e)
		{
			// Each open menu item opens its own type for the selected work.
			OpenContents( SybeVo.PocketSkyView.WorkFileType.Text );
		}
		// ContextMenu_SelectOpenWorkFileType Event
		private void ContextMenu_SelectOpenWorkFileType_Ruby_Click(object sender, System.EventArgs e)
		{
			OpenContents( SybeVo.PocketSkyView.WorkFileType.Ruby );
		}
		// ContextMenu_SelectOpenWorkFileType Event
		private void ContextMenu_SelectOpenWorkFileType_HTML_Click(object sender, System.EventArgs e)
		{
			OpenContents( SybeVo.PocketSkyView.WorkFileType.HTML );
		}
		// ContextMenu_SelectOpenWorkFileType Event
		private void ContextMenu_SelectOpenWorkFileType_EBK_Click(object sender, System.EventArgs e)
		{
			OpenContents( SybeVo.PocketSkyView.WorkFileType.EBK );
		}
		// ContextMenu_SelectOpenWorkFileType Event
		private void ContextMenu_SelectOpenWorkFileType_PDF_Click(object sender, System.EventArgs e)
		{
			OpenContents( SybeVo.PocketSkyView.WorkFileType.PDF );
		}
		#endregion
		#endregion
		
		private void DownLoadWorkNameFile_CheckStateChanged(object sender, EventArgs e)
		{
		}
		#endregion
		#region Panel_Preference
		/// <summary>
		/// Up and Down move through the four preference combos in a loop: DataFolderPath,
		/// ContentsFolderPath, TargetURLSelector, AuthorIndexURL, and back to the start. Handled
		/// stops the combo from changing its own selection.
		/// </summary>
		private void DataFolderPath_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					e.Handled = true;
					this.AuthorIndexURL.Focus();
					break;
				case Keys.Down:
					e.Handled = true;
					this.ContentsFolderPath.Focus();
					break;
			}
		}

		private void ContentsFolderPath_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					e.Handled = true;
					this.DataFolderPath.Focus();
					break;
				case Keys.Down:
					e.Handled = true;
					this.TargetURLSelector.Focus();
					break;
			}
		}

		private void TargetURLSelector_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					e.Handled = true;
					this.ContentsFolderPath.Focus();
					break;
				case Keys.Down:
					e.Handled = true;
					this.AuthorIndexURL.Focus();
					break;
			}
		}

		private void AuthorIndexURL_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					e.Handled = true;
					this.TargetURLSelector.Focus();
					break;
				case Keys.Down:
					e.Handled = true;
					// 項目１へ戻る
					this.DataFolderPath.Focus();
					break;
			}
		}
		#endregion
		#region Panel_Document
		/// <summary>
		/// Up wraps to the last check box of the document page and Down moves to the application
		/// check, with Handled keeping the selection unchanged.
		/// </summary>
		private void WorkFileType_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					e.Handled = true;
					this.DownLoadWorkNameFile.Focus();
					break;
				case Keys.Down:
					e.Handled = true;
					this.ApplicatonSelect_Check.Focus();
					break;
			}
		}

		/// <summary>
		/// Up and Down move to the controls above and below, with Handled keeping the selection
		/// unchanged.
		/// </summary>
		private void ApplicatonSelect_ComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					e.Handled = true;
					this.ApplicatonSelect_Check.Focus();
					break;
				case Keys.Down:
					e.Handled = true;
					this.ApplicatonSelect_ContentsPathQuoted.Focus();
					break;
			}
		}
		#endregion

		/// <summary>
		/// Receives HTTPAgent's callbacks for each request and writes a status line to
		/// MessageControl. Each write calls Update so the label repaints at once rather than
		/// waiting for the message loop. Byte counters are kept across callbacks until a finish,
		/// error or interrupt resets them.
		/// </summary>
		public class HTTPAgentProcess : IHTTPAgentEvent
		{
			/// <summary>
			/// Taken from the response's ContentLength, which HttpWebResponse reports as -1 when
			/// the length is unknown.
			/// </summary>
			private long contentLength;
			private long receivedLength;
			public Label MessageControl;

			/// <summary>
			/// Called after completion, error or interruption, so the next download counts from
			/// zero.
			/// </summary>
			public void SetDefault()
			{
				this.contentLength				= 0;
				this.receivedLength				= 0;
			}

			/// <summary>
			/// 304 and 404 get their own messages; any other status shows its enum name.
			/// </summary>
			private string NetworkMessage(HttpStatusCode code)
			{
				switch (code)
				{
					case HttpStatusCode.NotModified :
						return "更新されていません";
					case HttpStatusCode.NotFound :
						return "ファイルは存在していません";
					case HttpStatusCode.Forbidden :
						return HttpStatusCode.Forbidden.ToString();
					default :
						return code.ToString();
				}
			}

			public void BeforeResponce()
			{
				this.MessageControl.Text = "接続開始";
				this.MessageControl.Update();
			}

			public void ResponceError(HttpWebResponse responce)
			{
				if (responce == null)
				{
					return;
				}
				this.MessageControl.Text = NetworkMessage( responce.StatusCode );
				this.MessageControl.Update();
			}

			public void AfterResponce(HttpWebResponse responce)
			{
				if (responce == null)
				{
					return;
				}
				// Stores the expected length, which DuringReceiveStream uses to show progress as a
				// fraction.
				this.contentLength = responce.ContentLength;
				this.MessageControl.Text = "応答 : " + NetworkMessage( responce.StatusCode );
				this.MessageControl.Update();
			}
			
			public void BeforeReceiveStream()
			{
				this.MessageControl.Text = "受信開始";
				this.MessageControl.Update();
			}

			/// <summary>
			/// Adds each chunk to the running total. With a 50000-byte length and one 4096-byte
			/// chunk, the label reads "受信中 : 4096 / 50000". With an unknown length, only the
			/// running count is shown.
			/// </summary>
			public void DuringReceiveStream(int value)
			{
				this.receivedLength				 += value;
				if (this.contentLength > 0)
				{
					this.MessageControl.Text = "受信中 : " + this.receivedLength.ToString() + " / " + this.contentLength.ToString();
					this.MessageControl.Update();
				}
				// Stream のみの HttpResponce
				else
				{
					this.MessageControl.Text = "受信中 : " + this.receivedLength.ToString();
					this.MessageControl.Update();
				}
			}

			/// <summary>
			/// Shows the error message and resets both counters.
			/// </summary>
			public void DuringReceiveStreamError(Exception e)
			{
				this.MessageControl.Text = "データ受信中にエラーが発生しました";
				this.MessageControl.Update();
				SetDefault();
			}

			public void AfterReceiveStream()
			{
				this.MessageControl.Text = "受信完了";
				this.MessageControl.Update();
				SetDefault();
			}

			public void DuringReceiveStreamInterrupt()
			{
				this.MessageControl.Text = "受信中断";
				this.MessageControl.Update();
				SetDefault();
			}
		}
	}
}
