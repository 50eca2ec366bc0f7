/*
 * Supplies every piece of text a file-browsing dialog shows: buttons, view and menu items, file
 * type names, special folder names, column headers, the "all files" filter, and confirmation and
 * error messages. Each public field starts with English text. The constructor first tries a
 * culture-specific .mui file named after the executing assembly. If that yields enough strings,
 * all text comes from it. Otherwise six loaders run in turn, and each acts only for its own
 * platform and edition pair, reading strings by numeric id from device resource DLLs through
 * ReadDLLResources. Every load sits behind a length check, so a short result leaves the earlier
 * value in place.
 */
using System;
using System.Reflection;
using System.IO;
using SybeVo.WMDevice.FileDialog;
using SybeVo.GetFileInfo.FileDialog;
using System.Globalization;
using PlatformInfo=SybeVo.WMDevice.FileDialog.PlatformInfo;

namespace SybeVo.Windows.Forms
{
	/// <summary>
	/// Callers build one instance for the current platform and edition, then read the public string
	/// fields. The instance holds no other state, and all loading happens inside the constructor.
	/// </summary>
	class LoadString
	{

		/// <summary>
		/// Each field holds a default that stays in effect whenever no loader replaces it. The
		/// fields are public and mutable, so callers can also overwrite them after construction.
		/// </summary>
		public string Cancel     = "Cancel";
		public string Select     = "Select";
		public string ChooseFolder = "Choose Folder...";

		/// <summary>
		/// DeviceName also feeds PathName_Root in every platform loader, so both usually end up
		/// with the same text.
		/// </summary>
		public string DeviceName = "My Device";
		public string View       = "View";
		public string LargeIcons = "Large Icons";
		public string SmallIcons = "Small Icons";
		public string Details    = "Details";
		public string Menu       = "Menu";
		public string Refresh    = "Refresh";

		/// <summary>
		/// Labels used for the type column of a listing, chosen by the kind of entry.
		/// </summary>
		public string FileType_File      = "File";
		public string FileType_Folder    = "Folder";
		public string FileType_SystemFolder  = "System Folder";
		public string FileType_Application   = "Application";
		public string FileType_Shortcut      = "Shortcut";
		public string FileType_UnknownType   = "Unknown Type";

		/// <summary>
		/// Display names for special folders. The platform loaders derive these from the last
		/// segment of a full path, not from a bare name.
		/// </summary>
		public string PathName_MyDocuments = "My Documents";
		public string PathName_StartUp     = "StartUp";
		public string PathName_Recent      = "Recent";
		public string PathName_Programs    = "Programs";
		public string PathName_Favorites   = "Favorites";
		public string PathName_Fonts       = "Fonts";
		public string PathName_StartMenu   = "Start Menu";
		public string PathName_Root = "My Device";
		public string PathName_ApllicationData = "Application Data";

		/// <summary>
		/// The four column headers of the details view, in the order the resource id lists request
		/// them.
		/// </summary>
		public string ColHeader_Name     = "Name";
		public string ColHeader_Modified = "Modified";
		public string ColHeader_Size     = "Size";
		public string ColHeader_Type     = "Type";

		/// <summary>
		/// Filter string in description|pattern form. The part after the pipe is the wildcard
		/// pattern, so any replacement must keep the pipe and pattern.
		/// </summary>
		public string Ext_AllFiles = "All Files (*.*)|*.*";

		public string Up         = "Up";
		public string Open       = "Open";
		public string NewFolder  = "New Folder";
		public string Rename     = "Rename";
		public string Delete     = "Delete";

		public string SaveAs     = "Save As";

		/// <summary>
		/// The next messages are shown to the user. Those containing {0} are composite format
		/// strings that callers fill with a name through String.Format.
		/// </summary>
		public string Message_ConfirmDelete          = "Are you sure you want to delete it?";
		public string Message_ConfirmOverwritePrompt = 
			"A file with this name already exists. Do you want to replace it?";
		/// <summary>
		/// Contains a {0} slot for the file name, so a replacement text must keep exactly that
		/// placeholder form.
		/// </summary>
		public string Message_ConfirmCreatePrompt  = "File does not exist.  Do you want to create '{0}'";

		public string Message_WarningFileDeleteError   = "Error Deleting File";
		public string Message_WarningFolderDeleteError = "Error Deleting Folder";
		public string Message_WarningFileRenameError   = "Error Renaming File";
		/// <summary>
		/// Both this message and the next carry a {0} slot. The platform loaders convert %s in the
		/// loaded text to {0} so these fields stay usable with String.Format.
		/// </summary>
		public string Message_WarningPathNotFound      = 
			"'{0}' could not be found.  Make sure that the correct path and file name are given.";
		public string Message_WarningFolderMakeError   = "Problem creating folder '{0}'.";
		/// <summary>
		/// The verbatim literal keeps the backslash literal. The list of forbidden characters is
		/// split across three concatenated pieces so the quote and backslash need no awkward
		/// escaping.
		/// </summary>
		public string Message_WaringInvalidFileNameChar =
			"A file name cannot contain any of the following characters:\n" + @"\/:" + " *?\"<>|";

		/// <summary>
		/// Runs the loaders once, in a fixed order. Fields that no loader reaches keep their
		/// English defaults.
		/// </summary>
		public LoadString(PlatformInfo.Platform platform, PlatformInfo.OSEdition edition)
		{
			// A successful MUI load covers every field, so the platform-specific loaders are
			// skipped entirely when it returns true.
			if (!SetString_MUI())
			{
				// All six calls are made unconditionally. Each method tests its own platform and
				// edition pair and does nothing otherwise, so adding a new pair only needs another
				// method and another call here.
				SetString_PPC2003SE(platform, edition);
				SetString_PPC2005(platform, edition);
				SetString_PPC2006(platform, edition);
				SetString_SP2003SE(platform, edition);
				SetString_SP2005(platform, edition);
				SetString_SP2006(platform, edition);
			}
		}

		/// <summary>
		/// Returns true only when the MUI resource lookup returned enough strings. In that case all
		/// 45 fields are overwritten positionally from the result. When it returns false, nothing
		/// has been changed.
		/// </summary>
		private bool SetString_MUI()
		{
			// CodeBase gives the assembly's location. Path.GetFileName keeps only its last
			// segment, including the extension.
			string assembryname = Path.GetFileName(Assembly.GetExecutingAssembly().GetName().CodeBase);
			// The LCID is formatted as four lowercase hex digits. For example, LCID 1033 becomes
			// "0409", and an assembly file Foo.dll gives "Foo.dll.0409.mui".
			string strDll = assembryname + "." + CultureInfo.CurrentCulture.LCID.ToString("x4") + ".mui";
			// The ids are grouped by hundreds to match the field groups: 1000s for the three
			// button labels, 1100 for the device name, 1200s for view and menu, 1300s for file
			// types, 1400s for the nine folder names, 1500s for column headers, 1600 for the
			// filter, 1700s for the actions, 2000s for confirmations and 2100s for warnings. The
			// order of this array must match the order of the assignments below.
			int[] ids = 
				{1000, 1001, 1002,	1100,	1200, 1201, 1202,	1203,	1204, 1205,	1300, 1301, 1302, 1303, 1304, 1305, 
				 1400, 1401, 1402, 1403, 1404, 1405, 1406, 1407, 1408, 1500, 1501, 1502, 1503, 1600, 1700, 1701, 1702, 1703, 1704, 1705, 
				 2000, 2001, 2002, 2100, 2101, 2102, 2103, 2104, 2105};
			// The returned array is read by position, so str[i] corresponds to ids[i].
			string[] str = ReadDLLResources.LoadString(strDll, ids);
			if (str.Length > 42)
			{
				Cancel = str[0];
				Select = str[1];
				ChooseFolder = str[2];

				DeviceName = str[3];
				View       = str[4];
				LargeIcons = str[5];
				SmallIcons = str[6];
				Details    = str[7];
				Menu       = str[8];
				Refresh    = str[9];

				FileType_File        = str[10];
				FileType_Folder      = str[11];
				FileType_SystemFolder  = str[12];
				FileType_Application   = str[13];
				FileType_Shortcut      = str[14];
				FileType_UnknownType   = str[15];

				PathName_MyDocuments = str[16];
				PathName_StartUp     = str[17];
				PathName_Recent      = str[18];
				PathName_Programs    = str[19];
				PathName_Favorites   = str[20];
				PathName_Fonts       = str[21];
				PathName_StartMenu   = str[22];
				PathName_Root = str[23];
				PathName_ApllicationData = str[24];

				ColHeader_Name     = str[25];
				ColHeader_Modified = str[26];
				ColHeader_Size     = str[27];
				ColHeader_Type     = str[28];

				Ext_AllFiles = str[29];

				Up         = str[30];
				Open       = str[31];
				NewFolder  = str[32];
				Rename     = str[33];
				Delete     = str[34];

				SaveAs     = str[35];

				Message_ConfirmDelete          = str[36];
				Message_ConfirmOverwritePrompt = str[37];
				Message_ConfirmCreatePrompt    = str[38];

				Message_WarningFileDeleteError   = str[39];
				Message_WarningFolderDeleteError = str[40];
				Message_WarningFileRenameError   = str[41];
				Message_WarningPathNotFound      = str[42];
				Message_WarningFolderMakeError   = str[43];
				Message_WaringInvalidFileNameChar = str[44];

				return true;
			}
			return false;
		}

		/// <summary>
		/// Pocket PC loader for the PPC2003SE edition. It draws from several DLLs in sequence, and
		/// a later load can overwrite a field set by an earlier one. Each block applies only when
		/// its result holds one string per requested id.
		/// </summary>
		private void SetString_PPC2003SE(PlatformInfo.Platform platform, PlatformInfo.OSEdition edition)
		{
			if (platform == PlatformInfo.Platform.PocketPC
				&& edition == PlatformInfo.OSEdition.PPC2003SE)
			{
				string[] str;
				string s;

				// Five ids, consumed in order as device name, delete, up, overwrite prompt and
				// cancel. The guard Length > 4 requires all five.
				str = ReadDLLResources.LoadString("Browsres.dll", 
					new int[]{4131,6179,6175,4126,6153});
				if (str.Length > 4)
				{
					DeviceName           = str[0];
					Delete               = str[1];
					Up                   = str[2];
					Message_ConfirmOverwritePrompt = str[3];
					Cancel               = str[4];
				}

				// The same id appears twice, so the array has three entries. The guard needs all
				// three, but only the first two are read.
				str = ReadDLLResources.LoadString("officeres.dll", new int[]{7188,12820,12820});
				if (str.Length > 2)
				{
					// The loaded text is only the description, so the wildcard pattern is appended
					// to restore the description|pattern filter form.
					Ext_AllFiles = str[0] + "|*.*";
					Select       = str[1];
				}

				// Single-id overload returning one string. A non-empty result replaces the
				// default; otherwise the field keeps its current value.
				s = ReadDLLResources.LoadString("outres.dll", 33430);
				if (s.Length > 0)
				{
					ChooseFolder = s;
				}

				// As with officeres.dll, 13462 is requested twice and the guard needs three
				// entries, of which two are used.
				str = ReadDLLResources.LoadString("Shellresapps.dll", new int[]{13505,13462,13462});
				if (str.Length > 2)
				{
					SaveAs       = str[0];
					Message_WarningFolderDeleteError = str[1];
				}

				// Reads one item's text from a menu resource identified by the two numbers, rather
				// than from a string table.
				s = ReadDLLResources.LoadMenuString("shellres.dll", 8915, 28006);
				if (s.Length > 0)
				{
					Refresh = s;
				}

				// Unlike the other editions, this list has an extra id at position 4 that supplies
				// Menu. Every later index here is therefore one higher than in the matching code
				// of the 2005 and 2006 loaders.
				str = ReadDLLResources.LoadString("Shellres.dll", 
					new int[]{8457,8660,8661,8662,14816,8800,8801,8802,8803,8804,8805,8806,8807,
								  8808,8528,8529,8530,8531,8534,8535,8451,8452,8453,8454,8610,
								  8611,8657,8481,8765,8722,8723,8730,8766,8754});
				// The block needs all 34 strings. A shorter array leaves every field in this group
				// untouched, even if some strings were loaded.
				if (str.Length > 33)
				{
					View       = str[0];
					LargeIcons = str[1];
					SmallIcons = str[2];
					Details    = str[3];
					Menu       = str[4];

					// The loaded value is treated as a path, and only the text after the last
					// backslash is kept. For example, "\\My Documents" gives "My Documents", and a
					// value with no backslash gives LastIndexOf -1, so Substring(0) keeps the
					// whole string. An empty value keeps the default.
					PathName_MyDocuments = ("".Equals(str[5]))
						? PathName_MyDocuments
						: str[5].Substring(str[5].LastIndexOf('\\') + 1);  
					PathName_StartUp     = ("".Equals(str[6]))
						? PathName_StartUp
						: str[6].Substring(str[6].LastIndexOf('\\') + 1);  
					PathName_Recent      = ("".Equals(str[7]))
						? PathName_Recent
						: str[7].Substring(str[7].LastIndexOf('\\') + 1);
					PathName_Programs    = ("".Equals(str[8]))
						? PathName_Programs
						: str[8].Substring(str[8].LastIndexOf('\\') + 1);
					PathName_Favorites   = ("".Equals(str[9]))
						? PathName_Favorites
						: str[9].Substring(str[9].LastIndexOf('\\') + 1);
					PathName_Fonts       = ("".Equals(str[10]))
						? PathName_Fonts
						: str[10].Substring(str[10].LastIndexOf('\\') + 1);
					PathName_StartMenu   = ("".Equals(str[11]))
						? PathName_StartMenu
						: str[11].Substring(str[11].LastIndexOf('\\') + 1);
					// Copies DeviceName as it stands after the Browsres.dll block, so this
					// assignment must stay after that block. If that block did not apply, the
					// English default is copied.
					PathName_Root = DeviceName;
					PathName_ApllicationData = ("".Equals(str[13]))
						? PathName_ApllicationData
						: str[13].Substring(str[13].LastIndexOf('\\') + 1); 

					// The file type ids are listed in a different order from the fields'
					// declaration order, so the index-to-field mapping must be kept as written.
					FileType_SystemFolder  = str[14];
					FileType_Folder    = str[15];
					FileType_Application   = str[16];
					FileType_Shortcut      = str[17];
					FileType_File      = str[18];
					FileType_UnknownType           = str[19];

					ColHeader_Name     = str[20];
					ColHeader_Modified = str[21];
					ColHeader_Size     = str[22];
					ColHeader_Type     = str[23];
					NewFolder  = str[24];
					Open       = str[25];
					Rename     = str[26];

					Message_ConfirmDelete = str[27];
					// Converts a printf-style %s into a {0} slot. For example, "create %s?"
					// becomes "create {0}?", matching the format used by the default text.
					Message_ConfirmCreatePrompt           = str[28].Replace("%s", "{0}");
					Message_WarningFileDeleteError   = str[29];
					Message_WarningFileRenameError   = str[30];
					Message_WarningFolderMakeError   = str[31].Replace("%s", "{0}");
					Message_WarningPathNotFound      = str[32].Replace("%s", "{0}");
					Message_WaringInvalidFileNameChar = str[33];
				}
			}
		}

		/// <summary>
		/// Smartphone loader, guarded on the Smartphone platform together with the PPC2003SE
		/// edition value. It fills the same field groups as the Pocket PC loader but from a
		/// different set of ids and DLLs.
		/// </summary>
		private void SetString_SP2003SE(PlatformInfo.Platform platform, PlatformInfo.OSEdition edition)
		{
			if (platform == PlatformInfo.Platform.Smartphone
				&& edition == PlatformInfo.OSEdition.PPC2003SE)
			{
				string[] str;
				string s;

				s = ReadDLLResources.LoadString("wmploc.dll", 1049);
				if (s.Length > 0)
				{
					DeviceName = s;
				}

				// Six ids, consumed in order as menu, select, delete, up, overwrite prompt and
				// cancel. Length > 5 requires all six.
				str = ReadDLLResources.LoadString("Browsres.dll", 
					new int[]{4112,4117,6179,6175,4177,6153});
				if (str.Length > 5)
				{
					Menu = str[0];
					Select = str[1];
					// Reuses the Select text for the folder button, so this line must follow the
					// Select assignment.
					ChooseFolder = Select;
					Delete = str[2];
					Up     = str[3];
					Message_ConfirmOverwritePrompt = str[4];
					Cancel = str[5];
				}

				s = ReadDLLResources.LoadString("tapres.dll", 28267);
				if (s.Length > 0)
				{
					Refresh = s;
				}

				// Here 13462 is requested once, and the guard matches the two-entry array.
				str = ReadDLLResources.LoadString("Shellresapps.dll", new int[]{13505,13462});
				if (str.Length  > 1)
				{
					SaveAs = str[0];
					Message_WarningFolderDeleteError = str[1];
				}

				// This list has no extra Menu id, so indexes run one lower than in the Pocket PC
				// PPC2003SE loader: folder paths at 4 to 10, application data at 12, file types
				// from 13.
				str = ReadDLLResources.LoadString("Shellres.dll", 
					new int[]{8457,8660,8661,8662,
								  8800,8801,8802,8803,8804,8805,8806,8807,
								  8808,8528,8529,8530,8531,8534,8535,8451,8452,8453,
								  8454,8610,8611,8657,8481,8765,8722,8723,8730,8766,
								  8754});
				if (str.Length > 32)
				{
					View       = str[0];
					LargeIcons = str[1];
					SmallIcons = str[2];
					Details    = str[3];

					PathName_MyDocuments = ("".Equals(str[4]))
						? PathName_MyDocuments
						: str[4].Substring(str[4].LastIndexOf('\\') + 1);  
					PathName_StartUp     = ("".Equals(str[5]))
						? PathName_StartUp
						: str[5].Substring(str[5].LastIndexOf('\\') + 1);  
					PathName_Recent      = ("".Equals(str[6]))
						? PathName_Recent
						: str[6].Substring(str[6].LastIndexOf('\\') + 1);
					PathName_Programs    = ("".Equals(str[7]))
						? PathName_Programs
						: str[7].Substring(str[7].LastIndexOf('\\') + 1);
					PathName_Favorites   = ("".Equals(str[8]))
						? PathName_Favorites
						: str[8].Substring(str[8].LastIndexOf('\\') + 1);
					PathName_Fonts       = ("".Equals(str[9]))
						? PathName_Fonts
						: str[9].Substring(str[9].LastIndexOf('\\') + 1);
					PathName_StartMenu   = ("".Equals(str[10]))
						? PathName_StartMenu
						: str[10].Substring(str[10].LastIndexOf('\\') + 1);
					// DeviceName at this point comes from wmploc.dll if that load succeeded,
					// otherwise from the default, and Browsres.dll in this method does not change
					// it.
					PathName_Root = DeviceName;
					PathName_ApllicationData = ("".Equals(str[12]))
						? PathName_ApllicationData
						: str[12].Substring(str[12].LastIndexOf('\\') + 1);  

					FileType_SystemFolder    = str[13];
					FileType_Folder    = str[14];
					FileType_Application   = str[15];
					FileType_Shortcut      = str[16];
					FileType_File      = str[17];
					FileType_UnknownType           = str[18];

					ColHeader_Name     = str[19];
					ColHeader_Modified = str[20];
					ColHeader_Size     = str[21];
					ColHeader_Type     = str[22];
					NewFolder  = str[23];
					Open       = str[24];
					Rename     = str[25];

					Message_ConfirmDelete = str[26];
					// Same %s to {0} conversion as the other loaders, applied to the three
					// messages that take a name.
					Message_ConfirmCreatePrompt           = str[27].Replace("%s", "{0}");
					Message_WarningFileDeleteError   = str[28];
					Message_WarningFileRenameError   = str[29];
					Message_WarningFolderMakeError   = str[30].Replace("%s", "{0}");
					Message_WarningPathNotFound      = str[31].Replace("%s", "{0}");
					Message_WaringInvalidFileNameChar = str[32];
				}
			}
		}

		/// <summary>
		/// Pocket PC loader for WM2005. Up and Refresh come from a menu resource, and the rest
		/// comes from string tables in the same order as the other 2005 and 2006 loaders.
		/// </summary>
		private void SetString_PPC2005(PlatformInfo.Platform platform, PlatformInfo.OSEdition edition)
		{
			if (platform == PlatformInfo.Platform.PocketPC
				&& edition == PlatformInfo.OSEdition.WM2005)
			{
				string[] str;
				string s;

				// Five ids map to device name, menu, delete, overwrite prompt and cancel. Up is
				// not loaded here; the menu lookup below supplies it.
				str = ReadDLLResources.LoadString("Browsres.dll", 
					new int[]{4131,4189,6179,4126,6153});
				if (str.Length > 4)
				{
					DeviceName           = str[0];
					Menu                 = str[1];
					Delete               = str[2];
					Message_ConfirmOverwritePrompt = str[3];
					Cancel               = str[4];
				}

				// Two menu entries are read from the same menu resource, each given as a pair of
				// numbers. The result is positional, so the first entry goes to Up and the second
				// to Refresh.
				str = ReadDLLResources.LoadMenuString("Browsres.dll", 
					new ReadDLLResources.LoadMenuStringsParameter[]
					{
						new ReadDLLResources.LoadMenuStringsParameter(4184, 200)
						, new ReadDLLResources.LoadMenuStringsParameter(4184, 21004)
					});
				if (str.Length > 1)
				{
					Up = str[0];
					Refresh = str[1];
				}

				// Same officeres.dll lookup as the PPC2003SE loader. The filter pattern is
				// appended because only the description is loaded.
				str = ReadDLLResources.LoadString("officeres.dll", new int[]{7188,12820,12820});
				if (str.Length > 2)
				{
					Ext_AllFiles = str[0] + "|*.*";
					Select       = str[1];
				}

				s = ReadDLLResources.LoadString("outres.dll", 33430);
				if (s.Length > 0)
				{
					ChooseFolder = s;
				}

				str = ReadDLLResources.LoadString("Shellresapps.dll", new int[]{13505,13462,13462});
				if (str.Length > 2)
				{
					SaveAs       = str[0];
					Message_WarningFolderDeleteError = str[1];
				}

				// The 33-id layout is shared by the WM2005 and WM2006 loaders. The 2006 loaders
				// append extra ids after position 32.
				str = ReadDLLResources.LoadString("Shellres.dll", 
					new int[]{8457,8660,8661,8662,8800,8801,8802,8803,8804,8805,8806,8807,
								  8808,8528,8529,8530,8531,8534,8535,8451,8452,8453,8454,8610,
								  8611,8657,8481,8765,8722,8723,8730,8766,8754});
				if (str.Length > 32)
				{
					View       = str[0];
					LargeIcons = str[1];
					SmallIcons = str[2];
					Details    = str[3];
					PathName_MyDocuments = ("".Equals(str[4]))
						? PathName_MyDocuments
						: str[4].Substring(str[4].LastIndexOf('\\') + 1);  
					PathName_StartUp     = ("".Equals(str[5]))
						? PathName_StartUp
						: str[5].Substring(str[5].LastIndexOf('\\') + 1);  
					PathName_Recent      = ("".Equals(str[6]))
						? PathName_Recent
						: str[6].Substring(str[6].LastIndexOf('\\') + 1);
					PathName_Programs    = ("".Equals(str[7]))
						? PathName_Programs
						: str[7].Substring(str[7].LastIndexOf('\\') + 1);
					PathName_Favorites   = ("".Equals(str[8]))
						? PathName_Favorites
						: str[8].Substring(str[8].LastIndexOf('\\') + 1);
					PathName_Fonts       = ("".Equals(str[9]))
						? PathName_Fonts
						: str[9].Substring(str[9].LastIndexOf('\\') + 1);
					PathName_StartMenu   = ("".Equals(str[10]))
						? PathName_StartMenu
						: str[10].Substring(str[10].LastIndexOf('\\') + 1);
					// Must run after the Browsres.dll block so that it copies the loaded device
					// name rather than the default.
					PathName_Root = DeviceName;
					PathName_ApllicationData = ("".Equals(str[12]))
						? PathName_ApllicationData
						: str[12].Substring(str[12].LastIndexOf('\\') + 1);  

					FileType_SystemFolder    = str[13];
					FileType_Folder    = str[14];
					FileType_Application   = str[15];
					FileType_Shortcut      = str[16];
					FileType_File      = str[17];
					FileType_UnknownType           = str[18];

					ColHeader_Name     = str[19];
					ColHeader_Modified = str[20];
					ColHeader_Size     = str[21];
					ColHeader_Type     = str[22];
					NewFolder  = str[23];
					Open       = str[24];
					Rename     = str[25];

					Message_ConfirmDelete = str[26];
					Message_ConfirmCreatePrompt           = str[27].Replace("%s", "{0}");
					Message_WarningFileDeleteError   = str[28];
					Message_WarningFileRenameError   = str[29];
					Message_WarningFolderMakeError   = str[30].Replace("%s", "{0}");
					Message_WarningPathNotFound      = str[31].Replace("%s", "{0}");
					Message_WaringInvalidFileNameChar = str[32];
				}
			}
		}
		/// <summary>
		/// Smartphone loader for WM2005. It takes most button texts from one Browsres.dll lookup
		/// and then the shared Shellres.dll layout.
		/// </summary>
		private void SetString_SP2005(PlatformInfo.Platform platform, PlatformInfo.OSEdition edition)
		{
			if (platform == PlatformInfo.Platform.Smartphone
				&& edition == PlatformInfo.OSEdition.WM2005)
			{
				string[] str;

				// Eight ids map in order to device name, menu, select, refresh, delete, up,
				// overwrite prompt and cancel. Length > 7 requires all eight.
				str = ReadDLLResources.LoadString("Browsres.dll", 
					new int[]{4331,4343,4117,4132,6179,6175,4099,6153});
				if (str.Length > 7)
				{
					DeviceName = str[0];
					Menu = str[1];
					Select = str[2];
					// The folder button shares the Select text, which is set one line earlier.
					ChooseFolder = Select;
					Refresh    = str[3];
					Delete = str[4];
					Up     = str[5];
					Message_ConfirmOverwritePrompt = str[6];
					Cancel = str[7];
				}

				str = ReadDLLResources.LoadString("Shellresapps.dll", new int[]{13505,13462,13462});
				if (str.Length > 2)
				{
					SaveAs = str[0];
					Message_WarningFolderDeleteError = str[1];
				}

				// Identical in ids and mapping to the WM2005 Pocket PC list, so changes to one
				// usually need the same change here.
				str = ReadDLLResources.LoadString("Shellres.dll", 
					new int[]{8457,8660,8661,8662,8800,8801,8802,8803,8804,8805,8806,8807,
								  8808,8528,8529,8530,8531,8534,8535,8451,8452,8453,8454,8610,
								  8611,8657,8481,8765,8722,8723,8730,8766,8754});
				if (str.Length > 32)
				{
					View       = str[0];
					LargeIcons = str[1];
					SmallIcons = str[2];
					Details    = str[3];

					PathName_MyDocuments = ("".Equals(str[4]))
						? PathName_MyDocuments
						: str[4].Substring(str[4].LastIndexOf('\\') + 1);  
					PathName_StartUp     = ("".Equals(str[5]))
						? PathName_StartUp
						: str[5].Substring(str[5].LastIndexOf('\\') + 1);  
					PathName_Recent      = ("".Equals(str[6]))
						? PathName_Recent
						: str[6].Substring(str[6].LastIndexOf('\\') + 1);
					PathName_Programs    = ("".Equals(str[7]))
						? PathName_Programs
						: str[7].Substring(str[7].LastIndexOf('\\') + 1);
					PathName_Favorites   = ("".Equals(str[8]))
						? PathName_Favorites
						: str[8].Substring(str[8].LastIndexOf('\\') + 1);
					PathName_Fonts       = ("".Equals(str[9]))
						? PathName_Fonts
						: str[9].Substring(str[9].LastIndexOf('\\') + 1);
					PathName_StartMenu   = ("".Equals(str[10]))
						? PathName_StartMenu
						: str[10].Substring(str[10].LastIndexOf('\\') + 1);
					PathName_Root = DeviceName;
					PathName_ApllicationData = ("".Equals(str[12]))
						? PathName_ApllicationData
						: str[12].Substring(str[12].LastIndexOf('\\') + 1);  

					FileType_SystemFolder    = str[13];
					FileType_Folder    = str[14];
					FileType_Application   = str[15];
					FileType_Shortcut      = str[16];
					FileType_File      = str[17];
					FileType_UnknownType           = str[18];

					ColHeader_Name     = str[19];
					ColHeader_Modified = str[20];
					ColHeader_Size     = str[21];
					ColHeader_Type     = str[22];
					NewFolder  = str[23];
					Open       = str[24];
					Rename     = str[25];

					Message_ConfirmDelete = str[26];
					Message_ConfirmCreatePrompt           = str[27].Replace("%s", "{0}");
					Message_WarningFileDeleteError   = str[28];
					Message_WarningFileRenameError   = str[29];
					Message_WarningFolderMakeError   = str[30].Replace("%s", "{0}");
					Message_WarningPathNotFound      = str[31].Replace("%s", "{0}");
					Message_WaringInvalidFileNameChar = str[32];
				}
			}
		}
		/// <summary>
		/// Pocket PC loader for WM2006. Most button texts come from extra ids at the end of the
		/// Shellres.dll list rather than from Browsres.dll.
		/// </summary>
		private void SetString_PPC2006(PlatformInfo.Platform platform, PlatformInfo.OSEdition edition)
		{
			if (platform == PlatformInfo.Platform.PocketPC
				&& edition == PlatformInfo.OSEdition.WM2006)
			{
				string[] str;
				string s;

				// The second string is assigned to Ext_AllFiles as loaded, with no pattern
				// appended.
				str = ReadDLLResources.LoadString("Browsres.dll", new int[]{4126,5764});
				if (str.Length > 1)
				{
					Message_ConfirmOverwritePrompt = str[0];
					Ext_AllFiles = str[1];
				}


				s = ReadDLLResources.LoadString("outres.dll", 33430);
				if (s.Length > 0)
				{
					ChooseFolder = s;
				}

				s = ReadDLLResources.LoadString("Shellresapps.dll", 13462);
				if (s.Length > 0)
				{
					Message_WarningFolderDeleteError = s;
				}

				// Two items are read from one menu resource, the first used as Up and the second
				// as Refresh.
				str = ReadDLLResources.LoadMenuString("shellres.dll", 
					new ReadDLLResources.LoadMenuStringsParameter[]
					{
						new ReadDLLResources.LoadMenuStringsParameter(19488, 200)
						, new ReadDLLResources.LoadMenuStringsParameter(19488, 21004)
					});
				if (str.Length > 1)
				{
					Up = str[0];
					Refresh = str[1];
				}

				// The first 33 ids follow the shared layout. Six more, at positions 33 to 38,
				// supply Select, SaveAs, Delete, DeviceName, Menu and Cancel, so the guard needs
				// all 39.
				str = ReadDLLResources.LoadString("Shellres.dll", 
					new int[]{8457,8660,8661,8662,8800,8801,8802,8803,8804,8805,8806,8807,
								  8808,8528,8529,8530,8531,8534,8535,8451,8452,8453,8454,8610,
								  8611,8657,8481,8765,8722,8723,8730,8766,8754,8671,11094,8658,
								  19466,11076,11049});
				if (str.Length > 38)
				{
					View       = str[0];
					LargeIcons = str[1];
					SmallIcons = str[2];
					Details    = str[3];
					PathName_MyDocuments = ("".Equals(str[4]))
						? PathName_MyDocuments
						: str[4].Substring(str[4].LastIndexOf('\\') + 1);  
					PathName_StartUp     = ("".Equals(str[5]))
						? PathName_StartUp
						: str[5].Substring(str[5].LastIndexOf('\\') + 1);  
					PathName_Recent      = ("".Equals(str[6]))
						? PathName_Recent
						: str[6].Substring(str[6].LastIndexOf('\\') + 1);
					PathName_Programs    = ("".Equals(str[7]))
						? PathName_Programs
						: str[7].Substring(str[7].LastIndexOf('\\') + 1);
					PathName_Favorites   = ("".Equals(str[8]))
						? PathName_Favorites
						: str[8].Substring(str[8].LastIndexOf('\\') + 1);
					PathName_Fonts       = ("".Equals(str[9]))
						? PathName_Fonts
						: str[9].Substring(str[9].LastIndexOf('\\') + 1);
					PathName_StartMenu   = ("".Equals(str[10]))
						? PathName_StartMenu
						: str[10].Substring(str[10].LastIndexOf('\\') + 1);
					// PathName_Root is not set alongside the other folder names here. It is
					// assigned at the end of this block, once DeviceName has been loaded from the
					// same list.
					PathName_ApllicationData = ("".Equals(str[12]))
						? PathName_ApllicationData
						: str[12].Substring(str[12].LastIndexOf('\\') + 1);  

					FileType_SystemFolder    = str[13];
					FileType_Folder    = str[14];
					FileType_Application   = str[15];
					FileType_Shortcut      = str[16];
					FileType_File      = str[17];
					FileType_UnknownType           = str[18];

					ColHeader_Name     = str[19];
					ColHeader_Modified = str[20];
					ColHeader_Size     = str[21];
					ColHeader_Type     = str[22];
					NewFolder  = str[23];
					Open       = str[24];
					Rename     = str[25];

					Message_ConfirmDelete = str[26];
					Message_ConfirmCreatePrompt           = str[27].Replace("%s", "{0}");
					Message_WarningFileDeleteError   = str[28];
					Message_WarningFileRenameError   = str[29];
					Message_WarningFolderMakeError   = str[30].Replace("%s", "{0}");
					Message_WarningPathNotFound      = str[31].Replace("%s", "{0}");
					Message_WaringInvalidFileNameChar = str[32];

					// These trailing entries replace texts that older editions load from
					// Browsres.dll, officeres.dll or Shellresapps.dll.
					Select    = str[33];
					SaveAs    = str[34];
					Delete    = str[35];
					DeviceName              = str[36];
					Menu       = str[37];
					Cancel     = str[38];
					// Placed after the DeviceName assignment so both fields get the same loaded
					// text. If this block is skipped, PathName_Root keeps its own default.
					PathName_Root = DeviceName;
				}
			}
		}
		/// <summary>
		/// Smartphone loader for WM2006. A short Browsres.dll lookup supplies the buttons, and the
		/// extended Shellres.dll list supplies the rest, including the device name.
		/// </summary>
		private void SetString_SP2006(PlatformInfo.Platform platform, PlatformInfo.OSEdition edition)
		{
			if (platform == PlatformInfo.Platform.Smartphone
				&& edition == PlatformInfo.OSEdition.WM2006)
			{
				string[] str;
				string s;

				// Four ids map to select, refresh, overwrite prompt and cancel. The folder button
				// reuses the Select text.
				str = ReadDLLResources.LoadString("Browsres.dll", 
					new int[]{4117,4132,4099,6153});
				if (str.Length > 3)
				{
					Select = str[0];
					ChooseFolder = Select;
					Refresh = str[1];
					Message_ConfirmOverwritePrompt = str[2];
					Cancel = str[3];
				}

				s = ReadDLLResources.LoadString("Shellresapps.dll", 13462);
				if (s.Length > 0)
				{
					Message_WarningFolderDeleteError = s;
				}

				// Shared 33-id layout plus five trailing ids, at positions 33 to 37, for Menu, Up,
				// Delete, SaveAs and DeviceName. The guard needs all 38.
				str = ReadDLLResources.LoadString("Shellres.dll", 
					new int[]{8457,8660,8661,8662,8800,8801,8802,8803,8804,8805,8806,8807,
								  8808,8528,8529,8530,8531,8534,8535,8451,8452,8453,8454,8610,
								  8611,8657,8481,8765,8722,8723,8730,8766,8754,8845,23016,8658,
								  11094,19477});
				if (str.Length > 37)
				{
					View       = str[0];
					LargeIcons = str[1];
					SmallIcons = str[2];
					Details    = str[3];
					PathName_MyDocuments = ("".Equals(str[4]))
						? PathName_MyDocuments
						: str[4].Substring(str[4].LastIndexOf('\\') + 1);  
					PathName_StartUp     = ("".Equals(str[5]))
						? PathName_StartUp
						: str[5].Substring(str[5].LastIndexOf('\\') + 1);  
					PathName_Recent      = ("".Equals(str[6]))
						? PathName_Recent
						: str[6].Substring(str[6].LastIndexOf('\\') + 1);
					PathName_Programs    = ("".Equals(str[7]))
						? PathName_Programs
						: str[7].Substring(str[7].LastIndexOf('\\') + 1);
					PathName_Favorites   = ("".Equals(str[8]))
						? PathName_Favorites
						: str[8].Substring(str[8].LastIndexOf('\\') + 1);
					PathName_Fonts       = ("".Equals(str[9]))
						? PathName_Fonts
						: str[9].Substring(str[9].LastIndexOf('\\') + 1);
					PathName_StartMenu   = ("".Equals(str[10]))
						? PathName_StartMenu
						: str[10].Substring(str[10].LastIndexOf('\\') + 1);
					PathName_ApllicationData = ("".Equals(str[12]))
						? PathName_ApllicationData
						: str[12].Substring(str[12].LastIndexOf('\\') + 1);  

					FileType_SystemFolder    = str[13];
					FileType_Folder    = str[14];
					FileType_Application   = str[15];
					FileType_Shortcut      = str[16];
					FileType_File      = str[17];
					FileType_UnknownType           = str[18];

					ColHeader_Name     = str[19];
					ColHeader_Modified = str[20];
					ColHeader_Size     = str[21];
					ColHeader_Type     = str[22];
					NewFolder  = str[23];
					Open       = str[24];
					Rename     = str[25];

					Message_ConfirmDelete = str[26];
					Message_ConfirmCreatePrompt           = str[27].Replace("%s", "{0}");
					Message_WarningFileDeleteError   = str[28];
					Message_WarningFileRenameError   = str[29];
					Message_WarningFolderMakeError   = str[30].Replace("%s", "{0}");
					Message_WarningPathNotFound      = str[31].Replace("%s", "{0}");
					Message_WaringInvalidFileNameChar = str[32];

					// The trailing entries are read in the order they were appended to the id
					// list, which differs from the Pocket PC WM2006 order.
					Menu    = str[33];
					Up      = str[34];
					Delete  = str[35];
					SaveAs  = str[36];
					DeviceName               = str[37];
					// Runs last so that the root folder name matches the device name just loaded.
					PathName_Root = DeviceName;
				}
			}
		}
	}
}
