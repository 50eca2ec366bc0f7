using System.Windows.Forms;

namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IDBExecAuthorIndex の実装クラスは，作家情報配列のデータベースへの Import/Export の処理を提供します．
	/// </summary>
	public interface IDBExecAuthorIndex {
		/// <summary>
		/// 指定されたデータベースファイルから，作家情報配列をインポートします。
		/// </summary>
		/// <param name="fullpath">データベースファイルのディレクトリを絶対パスで指定。</param>
		/// <param name="array">作家情報配列。パラメータは参照渡しによってデータを受け取ります。</param>
		/// <returns>処理の実行結果</returns>
		bool Import(string fullpath, ref AuthorArray array);
		/// <summary>
		/// 指定されたデータベースファイルに，作家情報配列をエクスポートします。
		/// </summary>
		/// <param name="fullpath">データベースファイルのディレクトリを絶対パスで指定。</param>
		/// <param name="array">作家情報配列。パラメータは参照渡しによってデータを受け取ります。</param>
		/// <returns>処理の実行結果</returns>
		bool Export(string fullpath, ref AuthorArray array);
	}
}
