namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IWorkFileConverter の実装クラスは，作品ファイルの取得先 URL を生成したり，変換方法も提供します。
	/// </summary>
	public interface IWorkFileConverter {
		/// <summary>
		/// 指定された作品ファイルの取得先 URL を生成します。
		/// </summary>
		/// <param name="site">作品取得先のサイト（青空文庫，ネットゲリラ等）。</param>
		/// <param name="workfile">作品ファイルを持つオブジェクト</param>
		/// <returns>作品ファイルの取得先 URL</returns>
		string GetContentURL(string site, IWorkFile workfile);
	}
}
