/*
 * Reuses the open-file dialog as a save dialog. On closing it checks the typed name, joins it to
 * the current folder, asks about overwriting or creating, and stores the full path in FileName. A
 * close that fails these checks is cancelled and the dialog stays open.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using OpenNETCF.IO;

namespace SybeVo.Windows.Forms
{
	/// <Summary>
	///  保存ファイルダイアログを指定します。
	/// </Summary>
	public class SaveFileDialog : OpenFileDialog
	{
		/// <summary>フォルダが存在しない場合は作成するかどうか</summary>
		public bool CreatePrompt = true;
		/// <summary>ファイルが存在する場合、上書きするかどうか</summary>
		public bool OverwritePrompt = true;

		/// <Summary>保存ファイルダイアログを生成します</Summary>
		public SaveFileDialog()
		{
			// ファイルを開くダイアログを継承しているが、保存用ダイアログの性質を追加する
			this.Text = ls.SaveAs;
			this.MenuAction.Text = ls.SaveAs;
			this.ControlBox = true;
			this.MinimizeBox = false;
		}

		/// <summary>Form_Closingイベント</summary>
		/// <remarks>
		/// 保存ボタンが押下された際の処理
		/// (上書き、作成する場合のダイアログなど)を行う
		/// </remarks>
		protected override void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Resets the cursor so the prompts below appear with the default cursor.
			if(Cursor.Current != Cursors.Default)
			{
				Cursor.Current = Cursors.Default;
			}

			// None is handled like OK. An empty name moves focus to the name box and cancels the
			// close.
			if(this.DialogResult == DialogResult.OK ||
				this.DialogResult == DialogResult.None)
			{
				//決定ボタンのとき
				if("".Equals(this.TemporaryFileName))
				{
					// ファイル名が無いと保存ボタンを押せない
					this.FileNameDisplay.Focus();
					e.Cancel = true;
				}
				else
				{
					// 指定先パス + 指定入力ファイル名の結合
					string fullPath = Path.Combine(this.fs.Location, this.TemporaryFileName);
					// 完全パスにて上書き確認、作成確認のダイアログを表示
					if(ConfirmOverwrite(fullPath))
					{
						// 指定入力ファイル名を格納
						this.FileName = fullPath;
					}
					else
					{
						// ダイアログの閉じるイベントを終了させる
						this.DialogResult = DialogResult.None;
						// Declining resets DialogResult so the dialog can be confirmed again, and
						// keeps it open.
						e.Cancel = true;
					}
				}
			}
			else
			{
				//決定ボタン以外のボタン(キャンセルボタン、Cloaseなど)で閉じられたとき
				//上書き確認用ファイルパスを空にしてダイアログを閉じる
				switch(this.DialogResult)
				{
				case DialogResult.Cancel: this.FileName = ""; break;
				case DialogResult.Abort: this.FileName = ""; break;
				// Cancel and Abort clear FileName and let the dialog close; any other result
				// cancels the close.
				default: e.Cancel = true; break;
				}
			}
		}  

		/// <Summary>上書き、または作成確認ダイアログを表示する関数</Summary>
		/// <returns>上書きする場合はtrue、上書きしない場合はfalseを返す。</returns>
		protected bool ConfirmOverwrite(string fullPath)
		{
			// Existing file: returns true without asking when OverwritePrompt is off, otherwise
			// the user's answer. New file: the user's answer when CreatePrompt is on, otherwise
			// true. Both prompts default to No.
			if(File.Exists(fullPath))
			{
				//既にファイルが存在する場合
				if(!OverwritePrompt)
					//ダイアログを表示しないときは上書きする
					return true;
				//ダイアログ表示
				if(MessageBox.Show(ls.Message_ConfirmOverwritePrompt,ls.Select,
					MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
				{
					//上書きしない時
					return false;
				}
			}
			else if(CreatePrompt)
			{
				//ファイルが存在しない(新規ファイルの作成)場合
				if(MessageBox.Show(string.Format(ls.Message_ConfirmCreatePrompt, this.TemporaryFileName),ls.Select,
					MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
				{
					// 作成しない時
					return false;
				}
			}
			else
			{
				// ファイルを作成しないときはチェックしない
				return true;
			}

			// Reached after a Yes on either prompt.
			return true;
		}
	}

}
