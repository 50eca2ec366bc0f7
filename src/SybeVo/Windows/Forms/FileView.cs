/*
 * Enumerations choosing the key and the direction used to sort a file list.
 */
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.IO;

namespace SybeVo.Windows.Forms {
	/// <summary>
	/// ファイル一覧の並べ替えのキー。
	/// </summary>
	internal enum SortKeyType {
		Name = 0,
		Size = 1,
		Ext = 2,
		Date = 3
	}

	/// <summary>
	/// ファイル一覧の並べ替えの順序。
	/// </summary>
	internal enum SortingType {
		/// <summary>
		/// Zero is the default value, so an unset SortingType means ascending order.
		/// </summary>
		Ascending = 0,
		Descending = 1
	}
}
