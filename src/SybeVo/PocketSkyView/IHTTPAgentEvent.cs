using System;
using System.Net;
using OpenNETCF.IO;

namespace SybeVo.PocketSkyView {
	/// <summary>
	/// IHTTPAgentEvent の実装クラスは，ダウンロードの進捗状況，例外遭遇時の処理を個別に定義できます。
	/// </summary>
	public interface IHTTPAgentEvent {
		/// <summary>
		/// デフォルトの設定を反映させます。
		/// </summary>
		void SetDefault();
		/// <summary>
		/// ダウンロードの開始。
		/// </summary>
		void BeforeResponce();
		/// <summary>
		/// 指定された，ダウンローダからのレスポンスの取得成功。
		/// </summary>
		/// <param name="responce">HttpWebResponse オブジェクト。</param>
		void AfterResponce(HttpWebResponse responce);
		/// <summary>
		/// 指定された，ダウンローダからのレスポンスの取得が失敗。
		/// </summary>
		/// <param name="responce">HttpWebResponse オブジェクト。</param>
		void ResponceError(HttpWebResponse responce);
		/// <summary>
		/// ダウンロードファイルの保存の開始。
		/// </summary>
		void BeforeReceiveStream();
		/// <summary>
		/// ダウンロードファイル保存中。
		/// </summary>
		/// <param name="value">ダウンロードファイルのサイズ。</param>
		void DuringReceiveStream(int value);
		/// <summary>
		/// ダウンロードファイル保存中に，保存に失敗。
		/// </summary>
		/// <param name="e">例外オブジェクト。</param>
		void DuringReceiveStreamError(Exception e);
		/// <summary>
		/// ダウンロードファイルの保存の完了。
		/// </summary>
		void AfterReceiveStream();
		/// <summary>
		/// ダウンロードファイル保存中に，保存を中止。
		/// </summary>
		void DuringReceiveStreamInterrupt();
	}
}
