using System.Windows.Forms;

namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IDBExecWorkCard の実装クラスは，作品情報のデータベースへの Import/Export の処理を提供します。
	/// </summary>
	public interface IDBExecWorkCard {
		/// <summary>
		/// 指定されたデータベースファイルから，作品情報をインポートします。
		/// </summary>
		/// <param name="fullpath">データベースファイルのディレクトリを絶対パスで指定。</param>
		/// <param name="work">作品情報のオブジェクト。</param>
		/// <returns>処理の実行結果</returns>
		bool Import(string fullpath, Work work);
		/// <summary>
		/// 指定されたデータベースファイルに，作品情報をエクスポートします。
		/// </summary>
		/// <param name="fullpath">データベースファイルのディレクトリを絶対パスで指定。</param>
		/// <param name="work">作品情報のオブジェクト。</param>
		/// <returns>処理の実行結果</returns>
		bool Export(string fullpath, Work work);
	}
}
