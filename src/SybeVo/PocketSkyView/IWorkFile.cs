using System;
using System.Windows.Forms;
using OpenNETCF.IO;

namespace SybeVo.PocketSkyView {
	/// <summary>
	/// 作品ファイルのデータタイプ
	/// </summary>
	public enum WorkFileType {
		/// <summary>
		/// データタイプが不明。
		/// </summary>
		None = 0x0000,
		/// <summary>
		/// テキストファイル。
		/// </summary>
		Text = 0x0010,
		/// <summary>
		/// ruby 付きテキストファイル。
		/// </summary>
		Ruby = 0x0100,
		/// <summary>
		/// HTML 形式のファイル。
		/// </summary>
		HTML = 0x1000,
		/// <summary>
		/// eBK形式のファイル。
		/// </summary>
		EBK  = 0x10000,
		/// <summary>
		/// PDF 形式のファイル。
		/// </summary>
		PDF  = 0x100000,
		/// <summary>
		/// ユーザーが選択。
		/// </summary>
		Select = 0x1000000
	};
	/// <summary>
	/// IWorkFile の実装クラスは，作品ファイルのデータタイプ，所属する作品カード，ファイル名，一時保存先のディレクトリの絶対パスを管理します。
	/// また，作品ファイルの存在チェック，アーカイバの判定および圧縮解除，削除などの処理を提供します。
	/// </summary>
	public interface IWorkFile  {
		/// <summary>
		/// 作品ファイルのデータタイプ。
		/// </summary>
		WorkFileType Type { get;}
		/// <summary>
		/// 所属しているの作品カード。
		/// </summary>
		Work Parent { get; set;}
		/// <summary>
		/// 作品ファイルの一時保存先のディレクトリを絶対パスで指定。
		/// </summary>
		string FilePath { get; set; }
		/// <summary>
		/// 作品ファイル名（ディレクトリを含まない）。
		/// </summary>
		string FileName { get;}
		/// <summary>
		/// 作品ファイルの一時保存先のディレクトリ（ディレクトリを含める）の絶対パス。
		/// </summary>
		string FullPath { get;}
		/// <summary>
		/// 作品ファイルのサーバ上での絶対パス。
		/// </summary>
		string URL { get;}

		/// <summary>
		/// 作品ファイルがアーカイバで圧縮されるかの判断。
		/// </summary>
		/// <returns>圧縮される場合は true，圧縮されない場合は false</returns>
		bool IsZipped();
		/// <summary>
		/// 作品ファイルの存在チェック。
		/// </summary>
		/// <returns>存在する場合は true，存在しない場合は false</returns>
		bool Exists();
		/// <summary>
		/// 作品ファイルを含むディレクトリの存在チェック。
		/// </summary>
		/// <returns>存在する場合は true，存在しない場合は false</returns>
		bool ExistsDir();
		/// <summary>
		/// 作品ファイルの削除。
		/// </summary>
		/// <returns>削除できた場合は true，できなかった場合は false</returns>
		bool Delete();
		/// <summary>
		/// 作品ファイルを含むディレクトリの削除。
		/// </summary>
		/// <returns>削除できた場合は true，できなかった場合は false</returns>
		bool DeleteDir();
		/// <summary>
		/// 作品ファイルのサーバからの取得（ダウンロード）。
		/// </summary>
		/// <param name="state">通知マネージャーの表示/非表示。</param>
		/// <returns>取得に成功した場合は true，できなかった場合は false</returns>
		bool Get(bool state);
		/// <summary>
		/// 作品ファイルを含むディレクトリがアーカイバで圧縮されている場合，圧縮解除する。
		/// </summary>
		/// <returns>圧縮されているかどうかの確認と，圧縮解除ができた場合は true，
		/// ディレクトリがアーカイバで圧縮されていない場合，またはその確認に失敗し，
		/// 圧縮解除ができなかった場合は false</returns>
		bool Extract();
		/// <summary>
		/// 作品ファイルを含むディレクトリがアーカイバで圧縮されている場合，
		/// 圧縮解除した後の読み取り対象ファイル（id_*.txt）のファイル名を取得する。
		/// </summary>
		/// <returns>圧縮解除した後の読み取り対象ファイル（id_*.txt）のファイル名</returns>
		string GetExtractedFileName();
		/// <summary>
		/// 作品ファイルのファイル名と，作品ファイルのサーバ上での絶対パスを作品カードに出力する。
		/// </summary>
		/// <returns>作品カードに出力する文字列</returns>
		string ToWorkCardString();
	}
}
