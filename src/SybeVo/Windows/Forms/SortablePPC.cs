using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SybeVo.Windows.Forms
{
	#region Helper Classes
	/// <summary>ここではLVW_COLUMNの追加データを扱う</summary>
	internal class ColHeader : ColumnHeader
	{
		/// <summary>ソート順(trueは昇順、falseは降順)</summary>
		public bool ascending;

		/// <summary>コンストラクタ</summary>
		public ColHeader(string text, int width, HorizontalAlignment align, bool asc)
		{
			this.Text = text;
			this.Width = width;

			this.TextAlign = align;
			// Per-column sort direction; the caller flips it to toggle between ascending and
			// descending.
			this.ascending = asc;
		}
	}

	/// <summary>これは、ソート処理のために使用される</summary>
	internal class SortWrapper
	{
		/// <summary>フォルダリストの一つの行を表現</summary>
		internal ListViewItem sortItem;  // a single row in the list
		/// <summary>ソートを行う列数</summary>
		internal int sortColumn;         // the current sort column for this row

		/// <summary>コンストラクタ</summary>
		/// <param name="Item"></param>
		/// <param name="iColumn"></param>
		public SortWrapper(ListViewItem Item, int iColumn)
		{
			sortItem = Item;
			// A column index beyond the row's SubItems count makes Text and Compare throw.
			sortColumn = iColumn;
		}

		/// <summary>該当列の文字を返す</summary>
		public string Text { get { return sortItem.SubItems[sortColumn].Text; } }

		/// <summary>比較を行うsortItem.SubItems[sortColumn].Textを返す</summary>
		public class SortComparer : IComparer
		{
			private bool ascending;

			/// <summary>コンストラクタ</summary>
			/// <param name="asc">昇順フラグ</param>
			public SortComparer(bool asc)
			{
				ascending = asc;
			}

			/// <summary>比較を行う</summary>
			/// <param name="x">比較処理を行う該当列の文字</param>
			/// <param name="y">比較処理を行う該当列の文字</param>
			public int Compare(object x, object y)
			{
				// Compares the column text as strings, so numbers and sizes order by characters:
				// "10" sorts before "9".
				string xText = ((SortWrapper)x).sortItem.SubItems[((SortWrapper)x).sortColumn].Text;
				string yText = ((SortWrapper)y).sortItem.SubItems[((SortWrapper)y).sortColumn].Text;

				// 昇順の時は、比較文字 * 1　降順の時は　比較文字 * -1
				return ( xText.CompareTo(yText) * (ascending ? 1 : -1) );
			}
		}
	}

	#endregion

}
