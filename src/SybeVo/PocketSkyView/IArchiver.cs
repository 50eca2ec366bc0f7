using System;
using System.Windows.Forms;
using OpenNETCF.IO;
using SybeVo.Windows.Forms;

namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IArchiver の実装クラスは，アーカイヴ圧縮ファイルを解凍する処理や解凍の可否を確認する処理などを提供します．
	/// </summary>
	public interface IArchiver {
		/// <summary>
		/// この IArchiver 実装クラスのバージョン番号を取得します。
		/// </summary>
		Version Version { get; }
		/// <summary>
		/// 指定されたアーカイヴ圧縮ファイルが，このアーカイバで処理できる形式かどうかを確認します。
		/// </summary>
		/// <param name="fileName">処理対象のアーカイヴ圧縮ファイルのファイル名</param>
		/// <returns>このアーカイバで処理できる場合は true，それ以外の場合は false</returns>
		bool Check(string fileName);

		/// <summary>
		/// アーカイバの処理が進行中の場合は true，それ以外の場合は false。
		/// </summary>
		bool Running { get;}
		/// <summary>
		/// 指定されたアーカイヴ圧縮ファイルが，指定された解凍先ディレクトリに解凍します。
		/// </summary>
		/// <param name="fileName">解凍対象のアーカイヴ圧縮ファイルのファイル名を絶対パスで指定。</param>
		/// <param name="extractDir">解凍先ディレクトリを絶対パスで指定。</param>
		/// <returns>解凍の処理結果。解凍に成功した場合は true，それ以外の場合は false。</returns>
		bool Extract(string fileName, string extractDir);
	}
}
