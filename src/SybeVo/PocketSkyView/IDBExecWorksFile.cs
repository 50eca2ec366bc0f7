using System.Windows.Forms;

namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IDBExecWorksFile の実装クラスは，作品ファイル情報（ダウンロードしたファイルの持つ絶対パスと
	/// サーバ上での絶対パス）のデータベースへのImport/Export の処理を提供します。
	/// </summary>
	public interface IDBExecWorksFile {
		/// <summary>
		/// 指定されたデータベースファイルから，作品ファイル情報をインポートします。
		/// </summary>
		/// <param name="fullpath">データベースファイルのディレクトリを絶対パスで指定</param>
		/// <param name="author">作家情報を持つオブジェクト</param>
		/// <returns>処理の実行結果</returns>
		bool Import(string fullpath, Author author);
		/// <summary>
		/// 指定されたデータベースファイルに，作品ファイル情報をエクスポートします。
		/// </summary>
		/// <param name="fullpath">データベースファイルのディレクトリを絶対パスで指定</param>
		/// <param name="author">作家情報を持つオブジェクト</param>
		/// <returns>処理の実行結果</returns>
		bool Export(string fullpath, Author author);
	}
}
