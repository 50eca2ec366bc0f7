namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IWorkCardConverter の実装クラスは，作品カードの作品詳細情報ページの URL を生成したり，変換方法も提供します。
	/// </summary>
	public interface IWorkCardConverter {
		/// <summary>
		/// 指定された作品カードの作品詳細情報ページの URL を生成します。
		/// </summary>
		/// <param name="site">作品詳細情報ページの所属しているサイト（青空文庫，ネットゲリラ等）。</param>
		/// <param name="work">作品情報を持つオブジェクト</param>
		/// <returns>作品詳細情報ページの URL</returns>
		string GetURL(string site, Work work);
		/// <summary>
		/// 指定された作品カードの作品詳細情報ページのファイル名を生成します。
		/// </summary>
		/// <param name="dir">作品詳細情報ページのディレクトリを絶対パスで指定。</param>
		/// <param name="work">作品情報を持つオブジェクト</param>
		/// <returns>作品詳細情報ページのファイル名（ディレクトリを含む）</returns>
		string GetFullPath(string dir, Work work);
		/// <summary>
		/// 指定された文字列から作家IDを取り出すことができるかを含む処理を行います。
		/// </summary>
		/// <param name="input">作家IDと何らかの情報を含んだ文字列（URLやファイル名等）。</param>
		/// <returns>文字列から作家IDを取り出すことに成功（文字列に作家情報ページへの参照が含まれている）した場合は作家ID，
		/// それ以外の場合は-1。</returns>
		int GetAuthorID(string input);
	}
}
