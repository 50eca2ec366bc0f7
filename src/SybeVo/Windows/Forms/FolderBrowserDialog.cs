/*
 * Provides a folder picker shown as a tree of device folders that is filled in only as nodes open.
 * The factory returns the plain dialog on Smartphone and a subclass with a context menu elsewhere.
 * On first activation the dialog builds a root node, labelled with the alternative label or the
 * device name. The root stands for the drive root or, with SelectedPathAsRoot, for the starting
 * folder. Subfolders are read from disk only when a node is expanded, and PathReplace turns a
 * node's tree path back into a file-system path that is stored in SelectedPath on closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

using SybeVo.WMDevice.FileDialog;


namespace SybeVo.Windows.Forms
{
    public class FolderBrowserDialogFactory
    {
        public static FolderBrowserDialog MakeFolderBrowserDialog()
        {
            PlatformInfo.Platform platForm = PlatformInfo.GetPlatform();
            if (platForm == PlatformInfo.Platform.Smartphone)
            {
                return new FolderBrowserDialog();
            }
            else
            {
                return new FolderBrowserDialogPPC();
            }
        }
    }

    /// <summary>
    /// フォルダ選択ダイアログ
    /// </summary>
    public class FolderBrowserDialog : FileDialogBase
    {
        /// <summary>
        /// 代替表示ルートパス
        /// </summary>
        private string alternativeRootLabel = string.Empty;
        /// <summary>
        /// 代替表示ルートパス
        /// </summary>
        public string AlternativeRootLabel
        {
            get
            {
                return this.alternativeRootLabel;
            }
            set
            {
                value = (value == null) ? string.Empty : value;
                // Separators are removed so the label is a single node text that PathReplace can
                // strip as a prefix of a node's FullPath.
                value = value.Replace(Path.DirectorySeparatorChar.ToString(), string.Empty);
                this.alternativeRootLabel = value;
            }
        }
        /// <summary>
        /// 選択フォルダのパス
        /// </summary>
        private string selectedPath = "";
        /// <summary>
        /// 選択フォルダのパス
        /// </summary>
        public string SelectedPath
        {
            get
            {
                return this.selectedPath;
            }
            set
            {
                value = (value == null) ? string.Empty : value;
                value = FolderSearch.RemoveLastDirectorySeparatorChar(value);
                this.selectedPath = value;
            }
        }
        /// <summary>
        /// 検索ルートパス
        /// </summary>
        private string internalRootPath = string.Empty;
        /// <summary>
        /// 検索ルートパス
        /// </summary>
        protected string InternalRootPath
        {
            get
            {

                return internalRootPath;
            }
            set
            {
                // A null root means the drive root.
                value = (value == null) ? Path.DirectorySeparatorChar.ToString() : value;
                value = FolderSearch.RemoveLastDirectorySeparatorChar(value);
                this.internalRootPath = value;
            }
        }
        /// <summary>
        /// 表示名としてのルートパス
        /// </summary>
        private string internalRootLabel = string.Empty;
        /// <summary>
        /// 表示名としてのルートパス
        /// </summary>
        protected string InternalRootLabel
        {
            get
            {
                return internalRootLabel;
            }
            set
            {
                value = (value == null) ? string.Empty : value;
                this.internalRootLabel = value;
            }
        }

        /// <summary>
        /// このダイアログにおける階層を保存する
        /// </summary>
        public bool SelectedPathAsRoot = false;

        /// <summary>
        /// Protected so the Pocket PC subclass can attach its context menu and use it in its key
        /// handling.
        /// </summary>
        protected System.Windows.Forms.TreeView FolderList;
        private System.Windows.Forms.ListView DummyListView;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem MenuAction;
        private System.Windows.Forms.MenuItem MenuMenu;
        private System.Windows.Forms.MenuItem MenuNewFolder;
        private System.Windows.Forms.MenuItem MenuSeparator1;
        private System.Windows.Forms.MenuItem MenuReload;
        private System.Windows.Forms.MenuItem MenuSeparator2;
        private System.Windows.Forms.MenuItem MenuDelete;
        private System.Windows.Forms.MenuItem MenuRename;
        private System.Windows.Forms.MenuItem MenuSeparator3;
        private System.Windows.Forms.MenuItem MenuCancel;

        /// <summary>
        /// デザイナ側で使われる内容を、テンプレート化したデザイン情報
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            // メニュー
            this.FolderList = new System.Windows.Forms.TreeView();
            this.DummyListView = new System.Windows.Forms.ListView();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MenuAction = new System.Windows.Forms.MenuItem();
            this.MenuMenu = new System.Windows.Forms.MenuItem();
            this.MenuNewFolder = new System.Windows.Forms.MenuItem();
            this.MenuSeparator1 = new System.Windows.Forms.MenuItem();
            this.MenuReload = new System.Windows.Forms.MenuItem();
            this.MenuSeparator2 = new System.Windows.Forms.MenuItem();
            this.MenuDelete = new System.Windows.Forms.MenuItem();
            this.MenuRename = new System.Windows.Forms.MenuItem();
            this.MenuSeparator3 = new System.Windows.Forms.MenuItem();
            this.MenuCancel = new System.Windows.Forms.MenuItem();
            // 
            // Form1
            // 
            this.FolderList.Parent = this;
            // 
            // FileListView
            //
            this.mainMenu1.MenuItems.Add(this.MenuAction);
            this.mainMenu1.MenuItems.Add(this.MenuMenu);
            this.FolderList.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.FolderList_BeforeExpand);
            this.FolderList.KeyDown += new System.Windows.Forms.KeyEventHandler(FolderList_KeyDown);
            // 
            // FileListView
            // 
            this.FolderList.Dock = DockStyle.Fill;
            this.FolderList.PathSeparator = Path.DirectorySeparatorChar.ToString();
            // 
            // MenuSelect
            // 
            this.MenuAction.Text = ls.Select;
            this.MenuAction.Click += new System.EventHandler(this.MenuAction_Click);
            // 
            // MenuMenu
            // 
            this.MenuMenu.Text = ls.Menu;
            this.MenuMenu.MenuItems.Add(this.MenuNewFolder);
            this.MenuMenu.MenuItems.Add(this.MenuSeparator1);
            this.MenuMenu.MenuItems.Add(this.MenuReload);
            this.MenuMenu.MenuItems.Add(this.MenuSeparator2);
            this.MenuMenu.MenuItems.Add(this.MenuDelete);
            this.MenuMenu.MenuItems.Add(this.MenuRename);
            this.MenuMenu.MenuItems.Add(this.MenuSeparator3);
            this.MenuMenu.MenuItems.Add(this.MenuCancel);
            // 
            // MenuNewFile
            // 
            this.MenuNewFolder.Text = ls.NewFolder;
            this.MenuNewFolder.Click += new System.EventHandler(this.MenuNewFolder_Click);
            // 
            // MenuSeparator1
            // 
            this.MenuSeparator1.Text = "-";
            // 
            // MenuReload
            // 
            this.MenuReload.Text = ls.Refresh;
            this.MenuReload.Click += new System.EventHandler(this.MenuReload_Click);
            // 
            // MenuSeparator2
            // 
            this.MenuSeparator2.Text = "-";
            // 
            // MenuDelete
            // 
            this.MenuDelete.Text = ls.Delete;
            this.MenuDelete.Click += new System.EventHandler(this.MenuDelete_Click);
            // 
            // MenuRename
            // 
            this.MenuRename.Text = ls.Rename;
            this.MenuRename.Click += new System.EventHandler(this.MenuRename_Click);
            // 
            // MenuSeparator3
            // 
            this.MenuSeparator3.Text = "-";
            // 
            // MenuCancel
            // 
            this.MenuCancel.Text = ls.Cancel;
            this.MenuCancel.Click += new System.EventHandler(this.MenuCancel_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Menu = mainMenu1;
            this.Text = ls.ChooseFolder;
            this.Activated += new EventHandler(this.Form_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.GotFocus += new EventHandler(Form_GotFocus);
            return;
        }

        // 全リソース共通ディクショナリ
        private System.Collections.Hashtable IconIndexTable = new System.Collections.Hashtable();

        /// <summary>
        /// Folder初期化
        /// </summary>
        public FolderBrowserDialog() {}

        #region "Form event"
        /// <summary>
        /// Runs the one-time setup on first activation. The handler unsubscribes itself, so
        /// reactivating the form does not rebuild the tree.
        /// </summary>
        private void Form_Activated(object sender, EventArgs e)
        {
            // このメソッドが2度以上呼ばれないようにする
            this.Activated -= new System.EventHandler(this.Form_Activated);
            Cursor.Current = Cursors.WaitCursor;
            FolderList.Font = this.Font;
            DummyListView.SmallImageList = SmallIconImage;
            FolderList.ImageList = SmallIconImage;
            FolderList.ImageIndex = 0;
            FolderList.SelectedImageIndex = 0;
            GetSystemIcon();

            string path = SelectedPath;

            // With SelectedPathAsRoot, the starting folder must exist because it becomes the tree
            // root; otherwise the dialog ends with Abort.
            if (SelectedPathAsRoot && !Directory.Exists(path))
            {
                MessageBox.Show(
                    string.Format(ls.Message_WarningPathNotFound, path)
                );
                this.DialogResult = DialogResult.Abort;
                return;
            }

            // Without SelectedPathAsRoot, a missing start folder falls back to the drive root.
            if (!Directory.Exists(path))
            {
                path = Path.DirectorySeparatorChar.ToString();
            }

            InternalRootPath = 
                (SelectedPathAsRoot == true) ? path : Path.DirectorySeparatorChar.ToString();

            InternalRootLabel = 
                (AlternativeRootLabel.Length > 0) ? AlternativeRootLabel : DefaultDeviceName;

            FolderList.Nodes.Add(InternalRootLabel);
            // The placeholder child gives the root an expander. Expand then fires BeforeExpand,
            // which replaces the placeholder with the real subfolders.
            FolderList.Nodes[0].Nodes.Add("dummy");
            FolderList.Nodes[0].Expand();

            FocusToInitialFolder(path);
            // The walk selects nothing when the start folder is the root itself, so the root is
            // selected here.
            if (path.Equals(InternalRootPath))
            {
                FolderList.SelectedNode = FolderList.Nodes[0];
            }

            FolderList.Focus();	// Form選択時、FolderListにフォーカスを移す
            this.Update();
        }

        private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel and Abort leave SelectedPath as it was; OK, or a close with no result set,
            // stores the selected folder.
            if (DialogResult == DialogResult.OK || DialogResult == DialogResult.None)
            {
                // 選択した項目を保存する
                string path = PathReplace(FolderList.SelectedNode);
                this.SelectedPath = path;
            }
        }

        // Formにフォーカスが当たったらFolderListにフォーカスを移す
        private void Form_GotFocus(object sender, EventArgs e)
        {
            FolderList.Focus();	// Form選択時、FolderListにフォーカスを移す
        }
        #endregion

        #region "Menu event"
        protected void MenuAction_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        protected void MenuCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected void MenuNewFolder_Click(object sender, EventArgs e)
        {
            DirectoryInfo newDir = MakeNewFolder(PathReplace(FolderList.SelectedNode),
                ls.NewFolder);
            // A returned name equal to the separator is taken to mean no folder was made, and the
            // tree is left as is.
            if (!newDir.Name.Equals(Path.DirectorySeparatorChar.ToString()))
            {
                // Rebuilds the selected node's children from disk so the new folder appears, then
                // selects it by name.
                SetFolderNodeTree(FolderList.SelectedNode);
                FolderList.SelectedNode.Expand();
                SearchNode(FolderList.SelectedNode.Nodes, newDir.Name);
            }
        }

        protected void MenuReload_Click(object sender, EventArgs e)
        {
            string path = PathReplace(FolderList.SelectedNode);
            // Collapsing and re-expanding the root fires BeforeExpand again, which reloads the
            // root's children from disk and drops deeper nodes. The walk then reopens the path
            // that was selected.
            FolderList.Nodes[0].Collapse();
            FolderList.Nodes[0].Expand();
            FocusToInitialFolder(path);
        }

        protected void MenuDelete_Click(object sender, EventArgs e)
        {
            // The root node is never deleted, whatever label it shows.
            if (FolderList.SelectedNode.Equals(FolderList.Nodes[0]))
            {
                return;
            }

            FileSystemInfo fi = new DirectoryInfo(PathReplace(FolderList.SelectedNode));
            // The node is removed only when DeleteEntry reports success.
            if (DeleteEntry(ref fi))
            {
                FolderList.SelectedNode.Remove();
            }
        }


        protected void MenuRename_Click(object sender, EventArgs e)
        {
            FileSystemInfo fi = new DirectoryInfo(PathReplace(FolderList.SelectedNode));
            // fi is passed by reference, and on success the node takes fi.Name as it stands after
            // the call.
            if (RenameEntry(ref fi))
            {
                FolderList.SelectedNode.Text = fi.Name;
            }
        }

        // ↑[Keys.None], ←[Keys.Back], →[Keys.Forward], ENTER[Keys.Enter]
        protected virtual void FolderList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.DialogResult = DialogResult.OK;
                    break;
                case Keys.Right:
                    FolderList.SelectedNode.Expand();
                    break;
                case Keys.Left:
                    // Left closes an expanded node, resetting its folder icon first, or otherwise
                    // moves up to the parent. The root is skipped because it has no parent.
                    if (FolderList.SelectedNode.IsExpanded)
                    {
                        IconClose(FolderList.SelectedNode);
                        FolderList.SelectedNode.Collapse();
                    } else if (!FolderList.SelectedNode.Equals(FolderList.Nodes[0])) {
                        FolderList.SelectedNode = FolderList.SelectedNode.Parent;
                    }
                    break;
                case Keys.Up:
                    break;
                default:
                    break;
            }
        }

        private void FolderList_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            IconOpen(e.Node);
            SetFolderNodeTree(e.Node);
        }

        /// <summary>
        /// Replaces the node's children with its subfolders, sorted by full path; this gives name
        /// order because they share one parent. Any error while reading shows a warning and keeps
        /// the children added so far.
        /// </summary>
        private void SetFolderNodeTree(TreeNode selectedNode)
        {
            Cursor.Current = Cursors.WaitCursor;
            FolderList.BeginUpdate();

            selectedNode.Nodes.Clear();
            string path = PathReplace(selectedNode);
            try
            {
                DirectoryInfo fi = new DirectoryInfo(path);

                // 名前順にソートするために、一度ArrayListに保存してから出力する
                ArrayList list = new ArrayList();
                foreach (DirectoryInfo di in fi.GetDirectories())
                {
                    list.Add(di.FullName);
                }
                list.Sort();

                foreach (string o in list)
                {
                    DirectoryInfo di = new DirectoryInfo(o);
                    TreeNode childNode = new TreeNode(di.Name);
                    selectedNode.Nodes.Add(childNode);
                    // Temporary or system folders get an icon of their own through GetIcon and use
                    // the last image in SmallIconImage. Other folders use image 0, which IconOpen
                    // and IconClose swap with image 1.
                    if (
                        (di.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary
                        || (di.Attributes & FileAttributes.System) == FileAttributes.System
                        )
                    {
                        GetIcon(o, o);
                        childNode.ImageIndex = SmallIconImage.Images.Count - 1;
                        childNode.SelectedImageIndex = SmallIconImage.Images.Count - 1;
                    }
                    else
                    {
                        childNode.ImageIndex = 0;
                        childNode.SelectedImageIndex = 0;
                    }
                    // Folders that have subfolders get a placeholder child so they show an
                    // expander; their real children are read only when they are expanded.
                    if (di.GetDirectories().Length > 0)
                    {
                        childNode.Nodes.Add("dummy");
                    }
                }
            }
            catch 
            {
                MessageBox.Show(
                    string.Format(ls.Message_WarningPathNotFound, path)
                );
            }
            Cursor.Current = Cursors.Default;
            FolderList.EndUpdate();
        }

        private void FocusToInitialFolder(string path)
        {
            Cursor.Current = Cursors.WaitCursor;
            // BeginUpdate comes before the try, so the finally always pairs it with EndUpdate,
            // also on the early return for a missing folder.
            FolderList.BeginUpdate();
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (!di.Exists)
                {
                    return;
                }

                TreeNode node = FolderList.Nodes[0];
                // Walks the path one segment at a time from the root, expanding each match. The
                // root node stands for InternalRootPath, so only the part below it is walked.
                // Empty segments from leading or doubled separators are skipped.
                string[] pathList = path.Substring(InternalRootPath.Length).Split(Path.DirectorySeparatorChar);
                foreach (string pathStr in pathList)
                {
                    // SearchNode returns a detached node with empty text when a segment is not
                    // found, so checking node.Text ends the walk there. For example, root \Storage
                    // Card and path \Storage Card\Maps\Jp give the segments "", Maps and Jp; Maps
                    // is found and expanded, then Jp.
                    if (pathStr.Equals(string.Empty) || node.Text.Equals(string.Empty))
                    {
                        continue;
                    }
                    node = SearchNode(node.Nodes, pathStr);
                    node.Expand();
                }
            }
            catch
            {
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                FolderList.EndUpdate();
            }
        }

        private TreeNode SearchNode(TreeNodeCollection nodeCollection, string folderName)
        {
            foreach (TreeNode node in nodeCollection)
            {
                // Matches the whole name case-insensitively, with the name escaped so characters
                // such as dots are taken literally.
                if (Regex.IsMatch(node.Text, string.Format("^{0}$", Regex.Escape(folderName)), RegexOptions.IgnoreCase))
                {
                    // Selecting the match is a side effect that callers rely on to move the
                    // selection.
                    this.FolderList.SelectedNode = node;
                    return node;
                }
            }
            // No match gives a new, empty node that belongs to no tree.
            return new TreeNode();
        }

        protected void IconOpen(TreeNode n)
        {
            // Only the plain folder images 0 and 1 are swapped, so a special icon from GetIcon
            // stays as it is.
            if (n.ImageIndex == 0)
            {
                n.ImageIndex = 1;
                n.SelectedImageIndex = 1;
            }
        }

        protected void IconClose(TreeNode n)
        {
            if (n.ImageIndex == 1)
            {
                n.ImageIndex = 0;
                n.SelectedImageIndex = 0;
            }
        }

        protected string PathReplace(TreeNode node)
        {
            // Strips the root label and one following backslash from FullPath, then joins the rest
            // to the root path. With label My Device and FullPath My Device\Maps\Jp, the rest is
            // Maps\Jp; without SelectedPathAsRoot the result is \Maps\Jp.
            Regex regex = new Regex(string.Format(@"^{0}\\?", Regex.Escape(InternalRootLabel)));
            String path = regex.Replace(node.FullPath, String.Empty);

            path =(SelectedPathAsRoot == true) ?
                    Path.Combine(InternalRootPath, path) : Path.Combine(Path.DirectorySeparatorChar.ToString(), path);
            path = FolderSearch.RemoveLastDirectorySeparatorChar(path);
            return path;
        }
        #endregion
    }

    /// <summary>
    /// Pocket PC variant that adds a context menu running the same handlers as the main menu's
    /// entries.
    /// </summary>
    public sealed class FolderBrowserDialogPPC : FolderBrowserDialog
    {
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem ContextMenuNewFolder;
        private System.Windows.Forms.MenuItem ContextMenuReload;
        private System.Windows.Forms.MenuItem ContextMenuDelete;
        private System.Windows.Forms.MenuItem ContextMenuRename;

        protected override void InitializeComponent()
        {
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
            // ContextMenuNewFile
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
            this.ContextMenuRename.Click += new EventHandler(this.MenuRename_Click);
        }

        protected override void FolderList_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles only Return and Left, and Left only resets the icon of an expanded node.
            // Right and moving up to the parent are not handled here.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.DialogResult = DialogResult.OK;
                    break;
                case Keys.Left:
                    if (FolderList.SelectedNode.IsExpanded)
                    {
                        IconClose(FolderList.SelectedNode);
                    } break;
            }
        }
    }
}
