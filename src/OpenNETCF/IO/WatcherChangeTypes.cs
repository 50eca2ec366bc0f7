/*
 * Kinds of file change, each a distinct bit value.
 */
namespace OpenNETCF.IO {
	/// <summary>
	/// ファイルやディレクトリに発生する変更の種類。
	/// </summary>
	public enum WatcherChangeTypes {
		Created = 1,
		Deleted = 2,
		Changed = 4,
		Renamed = 8,
		/// <summary>
		/// 15 = 1|2|4|8, so every flag is set.
		/// </summary>
		All = 15
	}
}
