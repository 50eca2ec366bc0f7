/*
 * Looks up device special-folder paths through the native SHGetSpecialFolderPath export of
 * coredll.dll, and builds open and save file dialogs that suit the running platform. Both
 * GetSpecialFolderPath overloads fill a 260-character buffer with no owner window and without
 * creating the folder, and turn a failed call into an empty string. The factory methods ask
 * PlatformInfo for the platform and return the plain framework dialog on Smartphone and the PPC
 * variant on every other platform.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SybeVo.Windows.Forms;

namespace SybeVo.GetFolderInfo.FileDialog
{
    ///PocketSKyView特化
    public sealed class SHFolderInfo
	{
        /// <summary>
        /// Folder ids passed as nFolder; the int overload takes the same numbers, so callers can
        /// also pass ids not listed here.
        /// </summary>
        public enum SpecialFolderType
		{
			Programs = 0x2,
			Personal= 0x5,
			Favorites = 0x6,
			Startup = 0x7,
			Recent = 0x8,
			StartMenu = 0xb,
			Fonts = 0x14,
			ApplicationData = 0x1a,
			Windows = 0x24,
			ProgramFiles = 0x26,
		}
       
        // return the folder path for specified special folder of specified type
        [DllImport("coredll.dll", EntryPoint = "SHGetSpecialFolderPath", SetLastError = true)]
        internal static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder, bool fCreate);
		#region method M:GetSpecialFolderPath
		public static string GetSpecialFolderPath(int nFolder)
		{
			StringBuilder SB = new StringBuilder(260); // 260 char is max path length
			if (!SHGetSpecialFolderPath(IntPtr.Zero, SB, nFolder, false)) 
			{
				// A failed lookup and a real path both come back as strings, so callers must check
				// for empty before using the result.
				return string.Empty;
			}


			return SB.ToString();
		}

		#endregion
		#region method M:GetSpecialFolderPath(SpecialFolderType)
		public static string GetSpecialFolderPath(SpecialFolderType  nFolder)
		{
			StringBuilder SB = new StringBuilder(260); // 260 char is max path length
			if (!SHGetSpecialFolderPath(IntPtr.Zero, SB, (int)nFolder, false)) 
			{
				return string.Empty;
			}


			return SB.ToString();
		}

		#endregion
	}

}
namespace  SybeVo.Windows.Forms
{
	/// <summary>
	/// Summary description for FileDialogFactory.
	/// </summary>
	public class FileDialogFactory
	{
		public static OpenFileDialog MakeOpenFileDialog()
		{
			SybeVo.WMDevice.FileDialog.PlatformInfo.Platform platform_type =
				WMDevice.FileDialog.PlatformInfo.GetPlatform();
			if (platform_type == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.Smartphone)
				return new OpenFileDialog();
			else
				return new OpenFileDialogPPC();
		}


		public static SaveFileDialog MakeSaveFileDialog()
		{
			SybeVo.WMDevice.FileDialog.PlatformInfo.Platform platform_type =
				WMDevice.FileDialog.PlatformInfo.GetPlatform();
			if (platform_type == SybeVo.WMDevice.FileDialog.PlatformInfo.Platform.Smartphone)
				return new SaveFileDialog();
			else
				return new SaveFileDialogPPC();
		}

	}
}
