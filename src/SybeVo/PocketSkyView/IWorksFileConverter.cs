namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IWorksFileConverter の実装クラスは，作家情報ページの URL を生成したり，変換方法も提供します。
	/// </summary>
	public interface IWorksFileConverter {
		/// <summary>
		/// 指定された作家情報ページの URL を生成します。
		/// </summary>
		/// <param name="site">作家情報ページの所属しているサイト（青空文庫，ネットゲリラ等）。</param>
		/// <param name="author">作家情報を持つオブジェクト</param>
		/// <returns>作家情報ページの URL</returns>
		string GetURL(string site, Author author);
		/// <summary>
		/// 指定された作家情報ページのファイル名を生成します。
		/// </summary>
		/// <param name="dir">作家情報ページのディレクトリを絶対パスで指定。</param>
		/// <param name="author">作家情報を持つオブジェクト</param>
		/// <returns>作家情報ページのファイル名（ディレクトリを含む）</returns>
		string GetFullPath(string dir, Author author);
	}
}
