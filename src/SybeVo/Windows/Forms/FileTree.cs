/*
 * Enumerations naming the tree's icon kinds and the kinds of root folder.
 */
using System.Windows.Forms;

namespace SybeVo.Windows.Forms {
	/// <summary>
	/// ツリー表示に使用するアイコンの種類。
	/// </summary>
	internal enum IconImages {
		Folder = 0,
		FolderOpen = 1,
		File = 2
	}

	/// <summary>
	/// ルートフォルダの種類。
	/// </summary>
	internal enum RootFolderType {
		/// <summary>
		/// Zero is the default value, so an unset RootFolderType reads as not a root.
		/// </summary>
		NotRoot = 0,
		RootWithOutVolume = 1,
		RootWithVolume = 2,
		UNCRoot = 3
	}
}
