/*
 * Provides a Form base for file and folder dialogs. It builds localized strings and a folder
 * helper for the current platform, and keeps a small-icon ImageList with a cache of list indexes
 * per key. It performs confirm-then-act delete, rename and new-folder operations that report
 * failure through message boxes and a bool or fallback return. Closing the form with DialogResult
 * OK or None raises FileOK. Renames go through RenameDialog, whose public Name field carries the
 * name in and the chosen name out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SybeVo.Windows.Forms
{
    public class FileDialogBase :Form
    {
        /// <summary>
        /// ls and fs are created before the virtual InitializeComponent runs, so overrides can use
        /// them. That call happens inside this constructor, before any derived constructor body.
        /// </summary>
        public FileDialogBase()
        {
            ls = new LoadString(SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatform(), SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatformEdition(SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatform()));
            fs = new FolderSearch(ls);
            DefaultDeviceName = ls.DeviceName;
            InitializeComponent();
        }
        protected ImageList SmallIconImage;
        protected bool ClosingFlag;
        /// <summary>
        /// Passed as iconNegative for every icon this form loads. Changing it does not alter images
        /// already cached in SmallIconImage.
        /// </summary>
        public bool IconNegative;

        internal FolderSearch fs;
        internal LoadString ls;

        private EventHandler fileOKHandler;

        /// <summary>
        /// Overrides that skip this base version leave SmallIconImage null, and FileOK is never
        /// raised, because the Closed subscription is made here.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            this.SmallIconImage = new ImageList();
            this.SmallIconImage.ImageSize = SybeVo.GetFileInfo.FileDialog.SHFileIcon.GetSystemIconSize(SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.SmallIcon);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Font = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            this.Closed += new EventHandler(this.Form_Closed);
        }

        protected string DefaultDeviceName = String.Empty;
        /// <summary>
        /// Maps a caller-chosen key to its index in SmallIconImage; GetSystemIcon fills :folder,
        /// :folderopen and :file.
        /// </summary>
        protected Dictionary<string, int> iconIndexes = new Dictionary<string, int>();


        /// <summary>
        /// The accessors are synchronized so that concurrent subscribe and unsubscribe calls do not
        /// lose handlers.
        /// </summary>
        public event EventHandler FileOK
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                fileOKHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                fileOKHandler -= value;
            }
        }
        /// <summary>
        /// Raises FileOK with this form as the sender, whatever sender is passed in.
        /// </summary>
        private void OnFileOK(object sender, EventArgs e)
        {
            if (fileOKHandler != null)
                fileOKHandler(this, e);
        }

        protected virtual void Form_Closed(object sender, EventArgs e)
        {
            // A form closed with no DialogResult set (None) counts as accepted, the same as OK.
            if ((this.DialogResult == DialogResult.OK) || (this.DialogResult == System.Windows.Forms.DialogResult.None))
            {
                OnFileOK(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// On success, returns the created directory. On any failure, it shows a warning and
        /// returns the root directory instead of null, so only the path tells the two cases apart.
        /// </summary>
        protected DirectoryInfo MakeNewFolder(string fullPath, string newFolderName)
        {
            try
            {
                DirectoryInfo di = fs.GetNewFolderName(fullPath, newFolderName);
                di.Create();
                return di;
            }
            catch
            {
                MessageBox.Show(string.Format(ls.Message_WarningFolderMakeError, newFolderName));
                return new DirectoryInfo(Path.DirectorySeparatorChar.ToString());
            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default button. Returns false on refusal or on any
        /// exception, and true only when the delete call completed; the ref parameter is never
        /// reassigned.
        /// </summary>
        protected bool DeleteEntry(ref System.IO.FileSystemInfo fi)
        {
            if (MessageBox.Show(ls.Message_ConfirmDelete+"\n"+fi.Name, ls.Select, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                return false;

            try
            {
                // A directory first has its attributes reset to Normal throughout its tree, then
                // is deleted recursively.
                if (fi.GetType().Equals(typeof(DirectoryInfo)))
                {
                    RemoveReadonlyAttribute((DirectoryInfo)fi);
                    ((DirectoryInfo)fi).Delete(true);
                }
                else
                {
                    fi.Delete();
                }
                return true;
            }
            catch
            {
                if (fi.GetType().Equals(typeof(DirectoryInfo)))
                    MessageBox.Show(ls.Message_WarningFolderDeleteError);
                else
                    MessageBox.Show(ls.Message_WarningFileDeleteError);
                return false;
            }
        }
        /// <summary> 
        /// ディレクトリの配下のファイルとディレクトリ属性に読み込み専用設定があったら、する削除読み込み専用属性設定 
        /// </summary> 
        private void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //ディレクトリの属性をチェック 
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) > 0)
                dirInfo.Attributes = FileAttributes.Normal;

            //ディレクトリ以下のファイルの属性をチェック 
            foreach (System.IO.FileInfo fi in dirInfo.GetFiles())
            {
                //読み取り専用属性がある場合は、それをはずす 
                if ((fi.Attributes & FileAttributes.ReadOnly) > 0)
                    fi.Attributes = FileAttributes.Normal;
            }

            //ディレクトリ以下のすべてのディレクトリで、この関数を実行する 
            //ループ処理 
            foreach (DirectoryInfo di in dirInfo.GetDirectories())
                RemoveReadonlyAttribute(di);
        }


        /// <summary>
        /// Cancelling leaves the dialog's Name unchanged, so cancel and an unedited name both
        /// return false without touching the disk. Otherwise the entry is moved to the new name
        /// inside its current parent folder. The dialog is disposed on every path.
        /// </summary>
        protected bool RenameEntry(ref System.IO.FileSystemInfo fi)
        {
            RenameDialog rn = new RenameDialog();
            // Sets RenameDialog's own public Name field, which hides the control's Name property.
            rn.Name = fi.Name;
            rn.ShowDialog();
            if (rn.Name.Equals(fi.Name))
            {
                rn.Dispose();
                return false;
            }
            try
            {
                if (fi.GetType().Equals(typeof(DirectoryInfo)))
                {
                    ((DirectoryInfo)fi).MoveTo(
                    Path.Combine(Path.GetDirectoryName(fi.FullName), rn.Name));
                }
                else if (fi.GetType().Equals(typeof(FileInfo)))
                {
                    ((FileInfo)fi).MoveTo(
                    Path.Combine(Path.GetDirectoryName(fi.FullName), rn.Name));
                }
                return true;
            }
            catch
            {
                MessageBox.Show(ls.Message_WarningFileRenameError);
                return false;
            }
            finally
            {
                rn.Dispose();
            }
        }

        /// <summary>
        /// On a cache miss, loads the small shell icon for name, appends it and records the new
        /// last index under key. Later calls with the same key reuse that index even if name
        /// differs.
        /// </summary>
        protected int GetIcon(string key, string name)
        {
            if (iconIndexes.ContainsKey(key))
                return iconIndexes[key];
            else
            {
                this.SmallIconImage.Images.Add(
                SybeVo.GetFileInfo.FileDialog.SHFileIcon.GetFileIcon(name, (SybeVo.GetFileInfo.FileDialog.SHFileInfo.FILEATT)0,
                    (SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.SmallIcon | SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.Icon),
                    false, this.IconNegative)
                );
                this.iconIndexes[key] = SmallIconImage.Images.Count-1;
                return iconIndexes[key];
            }
        }
        /// <summary>
        /// Must run while SmallIconImage is empty, because the three keys are set to indexes 0, 1
        /// and 2 rather than read from the list. The first two images are built from identical
        /// arguments.
        /// </summary>
        protected virtual void GetSystemIcon()
        {
            this.SmallIconImage.Images.Add(
                SybeVo.GetFileInfo.FileDialog.SHFileIcon.GetFileIcon("", SybeVo.GetFileInfo.FileDialog.SHFileInfo.FILEATT.Directory,
                    (SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.SmallIcon | SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.Icon),
                    false, this.IconNegative)
                );
            SmallIconImage.Images.Add(
                SybeVo.GetFileInfo.FileDialog.SHFileIcon.GetFileIcon("", SybeVo.GetFileInfo.FileDialog.SHFileInfo.FILEATT.Directory,
                    (SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.SmallIcon | SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.Icon),
                    false, this.IconNegative)
            );
            SmallIconImage.Images.Add(
                SybeVo.GetFileInfo.FileDialog.SHFileIcon.GetFileIcon(@"\Windows\coredll.dll", SybeVo.GetFileInfo.FileDialog.SHFileInfo.FILEATT.Normal,
                    (SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.SmallIcon | SybeVo.GetFileInfo.FileDialog.SHFileInfo.SHGFI.Icon),
                    false, this.IconNegative)
            );
            iconIndexes[":folder"] = 0;
            iconIndexes[":folderopen"] = 1;
            iconIndexes[":file"] = 2;
        }
    }
    /// <summary>
    /// Builds its controls in code, opens maximized with no control box, and closes when one of its
    /// two menu items sets DialogResult.
    /// </summary>
    internal class RenameDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label RenameDialogLabel;
        private System.Windows.Forms.TextBox OriginalFileName;
        private System.Windows.Forms.TextBox NewFileName;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem MenuAction;
        private System.Windows.Forms.MenuItem MenuCancel;
        internal LoadString ls;

        private void InitializeComponent()
        {
            this.RenameDialogLabel = new System.Windows.Forms.Label();
            this.OriginalFileName = new System.Windows.Forms.TextBox();
            this.NewFileName = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MenuAction = new System.Windows.Forms.MenuItem();
            this.MenuCancel = new System.Windows.Forms.MenuItem();
            this.RenameDialogLabel.Parent = this;
            this.OriginalFileName.Parent = this;
            this.NewFileName.Parent = this;
            this.RenameDialogLabel.Text = ls.Rename;
            this.OriginalFileName.Enabled = false;

            this.mainMenu1.MenuItems.Add(this.MenuAction);
            this.mainMenu1.MenuItems.Add(this.MenuCancel);
            this.MenuAction.Text = ls.Rename;
            this.MenuAction.Click += new System.EventHandler(this.MenuAction_Click);
            this.MenuCancel.Text = ls.Cancel;
            this.MenuCancel.Click += new System.EventHandler(this.MenuCancel_Click);

            this.Text = ls.Rename;
            this.Menu = this.mainMenu1;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.ControlBox = false;
        }
        /// <summary>
        /// In: the current name, set by the caller before showing. Out: the edited text after
        /// Rename; otherwise unchanged.
        /// </summary>
        public string Name = string.Empty;
        public RenameDialog()
        {
            ls = new LoadString(SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatform(), SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatformEdition(SybeVo.WMDevice.FileDialog.PlatformInfo.GetPlatform()));
            InitializeComponent();
            SetForm();
        }
        /// <summary>
        /// Lays out controls from the current client width, with fixed left offsets and a 3-pixel
        /// right margin. At width 240, the label is 234 wide and both text boxes are 214.
        /// </summary>
        private void SetForm()
        {
            int formWidth = this.ClientSize.Width;
            int formHeight = this.ClientSize.Height;
            RenameDialogLabel.Bounds = new Rectangle(3, 13, formWidth - 3 - 3, 19);
            OriginalFileName.Bounds = new Rectangle(23, 35, formWidth - 23 - 3, 21);
            NewFileName.Bounds = new Rectangle(23, 62, formWidth - 23 - 3, 21);
        }
        private void Form_Resize(object sender, EventArgs e)
        {
            SetForm();
        }
        private void Form_Load(object sender, EventArgs e)
        {
            // Resize is hooked only after load, so the layout before that comes from the
            // constructor's SetForm call.
            this.Resize += new System.EventHandler(this.Form_Resize);
            OriginalFileName.Text = Name;
            NewFileName.Text = Name;
            // Places the caret after the existing text so that typing appends to the name.
            NewFileName.SelectionStart = NewFileName.Text.Length;
            NewFileName.Focus();
        }
        private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
          
        }
        private void MenuAction_Click(object sender, EventArgs e)
        {
            // Choosing Rename without editing closes with No and leaves Name as it was, which
            // RenameEntry treats as no change.
            if (Name == NewFileName.Text)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                return;
            }
            Name = NewFileName.Text;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void MenuCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching Name, so the caller sees the original name.
            this.DialogResult = System.Windows.Forms.DialogResult.No;
        }
    }
}
