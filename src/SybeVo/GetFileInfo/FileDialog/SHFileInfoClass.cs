using System;
using System.Runtime.InteropServices;
using SybeVo.GetFileInfo.FileDialog;

namespace SybeVo.GetFileInfo.FileDialog
{
  /// <summary>
  /// CE では次のファイル属性が使われます。
  ///   FILE_ATTRIBUTE_ARCHIVE, FILE_ATTRIBUTE_COMPRESSED, FILE_ATTRIBUTE_DIRECTORY,
  ///   FILE_ATTRIBUTE_HIDDEN, FILE_ATTRIBUTE_NORMAL, FILE_ATTRIBUTE_READONLY、FILE_ATTRIBUTE_SYSTEM、
  ///   FILE_ATTRIBUTE_TEMPORARY
  /// また CE では次の dwAttrib フラグが使われます。
  ///   SHGFI_ATTRIBUTES, SHGFI_ATTR_SPECIFIED, SHGFI_DISPLAYNAME, SHGFI_ICON, SHGFI_LARGEICON,
  ///   SHGFI_SMALLICON, SHGFI_SYSICONINDEX, SHGFI_TYPENAME
  /// CE では IDList は使用できないようなので構造体 SHFILEINFO は次のように変更します。
  ///   typedef struct _SHFILEINFO { 
  ///     HICON hIcon;
  ///     int iIcon; 
  ///     DWORD dwAttributes; 
  ///     TCHAR szDisplayName[MAX_PATH]; 
  ///     TCHAR szTypeName[80]; 
  ///   } SHFILEINFO;
  /// </summary>
  public sealed class SHFileInfo
  {
    /// <summary>
    /// psfi is a raw byte buffer the shell fills with the SHFILEINFO layout described above.
    /// </summary>
    [DllImport("coredll")]
    internal extern static int SHGetFileInfo(string Path, int FileAttributes, byte[] psfi, int FileInfo, int Flags);

    /// <summary>
    /// Values are ORed together into the Flags argument of SHGetFileInfo.
    /// </summary>
    [Flags]
    public enum SHGFI
    {
      /// <summary>
      /// LargeIcon is zero, so it applies whenever SmallIcon is not set.
      /// </summary>
      LargeIcon = 0,
      SmallIcon = 0x000000001,
      OpenIcon = 0x00000002,
      ShellIconSize = 0x000000004,
      PIDL = 0x00000008,
      UseFileAttribute = 0x000000010,
      Icon = 0x000000100,
      DisplayName = 0x000000200,
      TypeName = 0x000000400,
      Attrubites = 0x000000800,
      IconLocation = 0x000001000,
      ExeType = 0x000002000,
      SysIconIndex = 0x000004000,
      LinkOverlay = 0x000008000,
      Selected = 0x000010000,
      Specified = 0x000020000
    }

    /// <summary>
    /// Values match the Win32 FILE_ATTRIBUTE constants and combine as bit flags.
    /// </summary>
    [Flags]
    public enum FILEATT
    {
      Readonly  = 0x000000001,
      Hidden = 0x000000002,
      System = 0x000000004,
      Directory = 0x00000010,
      Archive = 0x000000020,
      Normal = 0x000000080,
      Temporary = 0x000000100,
      Compressed = 0x000000800,
    }
  }
}
