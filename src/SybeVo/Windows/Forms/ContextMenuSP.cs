/*
 * Draws a scrollable popup menu as a child control of the control it is shown over, not as a
 * native popup, and drives it from the keyboard. Show measures the widest item, sizes the menu to
 * fit the parent and sets the visible range. Each selection change then runs DrawImage, which
 * moves that range with SetDisplayIndex and paints rows and scroll arrows into an off-screen
 * bitmap that OnPaint copies to the screen. Up and Down change SelectedIndex and Return clicks the
 * selected ContextMenuItem. Other keys, or a loss of focus, call Close, which detaches the menu
 * and raises Closed. Show must run before any key is handled, because it sets the row size and
 * range that drawing relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace SybeVo.Windows.Forms
{
	/// <summary>
	/// コンテキスト用メニューコントロール(ポップアップをソフトキーボードの上に表示できない為)
	/// </summary>
	public class ContextMenuSP : UserControl
	{
		/// <summary>
		/// Off-screen bitmap behind every paint. The getter creates one at the current client size
		/// when there is none, so GetItemMaxLength can measure before any resize. The setter
		/// disposes the old bitmap, which is how OnResize and Dispose release it.
		/// </summary>
		private Bitmap DoubleBufferImage
		{
			get
			{
				if (null == bmDoubleBuffer)
				{
					bmDoubleBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				}
				return bmDoubleBuffer;
			}
			set
			{
				if (bmDoubleBuffer != null)
				{
					bmDoubleBuffer.Dispose();
				}
				bmDoubleBuffer = value;
			}
		}
		Bitmap bmDoubleBuffer;

		/// <summary>必要なデザイナ変数です。</summary>
		private System.ComponentModel.IContainer components;

		/// <summary>メニューの項目を保持</summary>
		public List<ContextMenuItem> MenuItems;
		/// <summary>ソースコントロールを取得(※Parent)</summary>
		public Control SourceContrl { get { return base.Parent; } }

		#region プロパティ

		/// <summary>選択中のIndex</summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			private set
			{
				// Values outside 0..Count-1 are dropped without a redraw, so Up on the first row
				// or Down on the last leaves the selection where it is; with no items every value
				// is dropped.
				if (value < 0) return;
				if (value >= MenuItems.Count) return;

				// Every accepted value redraws, even the current one: DrawImage first moves the
				// visible range toward the new index, and Invalidate then shows the result.
				selectedIndex = value;
				// 前の描画をクリアしてから次の描画を行う
				DrawImage();
				this.Invalidate();
			}
		}
		int selectedIndex;

		#endregion

		#region イベントハンドラ
		/// <summary>開いた時のイベント</summary>
		public event EventHandler Popup;
		/// <summary>閉じた時のイベント</summary>
		public event EventHandler Closed;
		#endregion

		#region イベント発生処理
		/// <summary>ポップアップイベントを発生させる</summary>
		private void OnPopup()
		{
			if (Popup != null) Popup(this, EventArgs.Empty);
		}
		/// <summary>クローズイベントを発生させる</summary>
		private void OnClosed()
		{
			if (Closed != null) Closed(this, EventArgs.Empty);
		}
		#endregion

		/// <summary>各文字間の余白(エリア用)</summary>
		int Margin;
		/// <summary>メニュー項目の一つのサイズ、高さを返す</summary>
		private Size MaxItemSize = new Size();
		/// <summary>左右の余白</summary>
		private int TextMarginX = 4; //px
		/// <summary>上下の余白(対象の高さに対して)</summary>
		private int TextMarginY = 2;

		/// <summary>
		/// Half-open range of drawn item indexes (start included, end excluded); Show sets it and
		/// SetDisplayIndex shifts it one row at a time.
		/// </summary>
		int DisplayStartIndex;
		int DisplayEndIndex;

		int MaxDisplay;

		/// <summary>
		/// When set, DrawImage gives the up arrow the top row and draws the down arrow below the
		/// last item row.
		/// </summary>
		bool HeightOverFlow;

		/// <summary>コンストラクタ</summary>
		public ContextMenuSP()
		{
			this.MenuItems = new List<ContextMenuItem>();
			this.Margin = 5;
			// MenuItems is still empty here, so the setter drops this value and nothing is drawn.
			this.SelectedIndex = 0;
			this.BackColor = SystemColors.Window;
		}

		#region イベント
		/// <summary>サイズが変更された時の処理</summary>
		protected override void OnResize(EventArgs e)
		{
			// The replacement bitmap matches the new client size. When Show changes Size, this is
			// where the first full drawing happens.
			this.DoubleBufferImage = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			DrawImage();
			this.Invalidate();
			base.OnResize(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// Losing focus closes the menu, which is why Return moves focus to the parent before
			// running the click. A menu already hidden by Close is not closed a second time.
			if (this.Visible) this.Close();
		}

		/// <summary>上下キーはフォーカス移動に使わず、メニューの選択に使う</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			// Reporting Up and Down as input keys sends them to OnKeyDown instead of letting them
			// move focus to another control.
			return (keyData == Keys.Up || keyData == Keys.Down) || base.IsInputKey(keyData);
		}

		/// <summary>×ボタンで戻った際の処理</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					SelectedIndex--;
					break;
				case Keys.Down:
					SelectedIndex++;
					break;
				case Keys.Return:
					if (MenuItems[SelectedIndex].Enabled)
					{
						this.Parent.Focus();
						MenuItems[SelectedIndex].DoClick();
					}
					// Return skips base.OnKeyDown, and on a disabled item it does nothing, so the
					// menu stays open.
					return;
				case Keys.Right:
				default:
					// Right and every other key not handled above close the menu, and the key
					// still goes on to base.OnKeyDown.
					this.Close();
					break;
			}
			base.OnKeyDown(e);
		}

		/// <summary>背景化除去</summary>
		protected override void OnPaintBackground(PaintEventArgs e) { }

		/// <summary>再描画を行う</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The bitmap spans the whole client area, so OnPaintBackground is left empty and
			// nothing is erased first.
			e.Graphics.DrawImage(DoubleBufferImage, 0, 0);
		}
		#endregion

		#region 画像処理関連
		/// <summary>上向き矢印の描画</summary>
		private void DrawArrowUp(Graphics e, int y, bool active)
		{
			int left = ClientRectangle.Width / 100 * 95;
			int right = ClientRectangle.Width - left;

			// A 26 px row puts the apex at y 5 and a 26 px wide base at y 13, centred on the
			// menu's width.
			int top = MaxItemSize.Height / 5;
			int center = MaxItemSize.Height / 2;
			int width = center * 2;

			Color color = active ? SystemColors.ControlDarkDark : SystemColors.InactiveBorder;
			e.FillPolygon(
				SystemBrushes.FromSystemColor(color),
				new Point[] {
							new Point(Width / 2, top),
							new Point((Width - width) / 2, center),
							new Point((Width + width) / 2, center),
				});

			using (Pen pen = new Pen(SystemColors.InactiveBorder, 2))
			{
				e.DrawLine(
					pen,
					right, MaxItemSize.Height - 1,
					this.Width - right, MaxItemSize.Height - 1);
			}
		}

		/// <summary>下向き矢印の描画</summary>
		private void DrawArrowDown(Graphics e, int y, bool active)
		{
			int left = ClientRectangle.Width / 100 * 95;
			int right = ClientRectangle.Width - left;

			// Mirror of the up arrow shifted down by y. For a 26 px row the apex is at y + 21 and
			// the base at y + 13, and the separator lies along the top of the arrow row.
			int bottom = MaxItemSize.Height - MaxItemSize.Height / 5;
			int center = MaxItemSize.Height / 2;
			int width = center * 2;

			Color color = active ? SystemColors.ControlDarkDark : SystemColors.InactiveBorder;
			e.FillPolygon(
				SystemBrushes.FromSystemColor(color),
				new Point[] {
							new Point(Width / 2, bottom + y),
							new Point((Width - width) / 2, center + y),
							new Point((Width + width) / 2, center + y),
				});

			using (Pen pen = new Pen(SystemColors.InactiveBorder, 2))
			{
				e.DrawLine(
					pen,
					right, y + 1,
					this.Width - right, y + 1);
			}
		}

		/// <summary>横幅いっぱいの大きさで文字列の描画</summary>
		/// <param name="text">対象文字列</param>
		/// <param name="color">描画色</param>
		/// <param name="rect">描画矩形</param>
		private void DrawString(Graphics e, string text, Color color, RectangleF rect)
		{
			// 実際のテキスト長の取得
			SizeF textSize = e.MeasureString(text, this.Font);
			if (textSize.Width > rect.Width)
			{
				// 描画アイテムにおさまるように切り取る
				StringBuilder sb = new StringBuilder("...");
				// Characters go in before the trailing "..." while the string with the next
				// character added still fits rect.Width. The first character that would overflow
				// ends the loop, and if none fits, only "..." is drawn.
				for (int i = 0; i < text.Length; i++)
				{
					if (rect.Width < e.MeasureString(sb.ToString() + text[i], Font).Width) break;
					sb.Insert(sb.Length - 3, text[i]);
				}
				e.DrawString(sb.ToString(), this.Font, SystemBrushes.FromSystemColor(color), rect);
				return;
			}
			e.DrawString(text, this.Font, SystemBrushes.FromSystemColor(color), rect);
		}

		/// <summary>
		/// 選択しているITEMによって、表示する区間を変更する
		/// </summary>
		void SetDisplayIndex()
		{
			//  0時点の場合は、リストの先頭から最大表示数分
			if (this.SelectedIndex == 0)
			{
				this.DisplayStartIndex = 0;
				this.DisplayEndIndex = this.MaxDisplay;
			}
			//  表示位置の最後が選択中のIndexより後に配置する場合は、リストを一つ後にずらす
			else if (SelectedIndex >= this.DisplayEndIndex)
			{
				// Scrolls one row. With range 0..3, selecting index 3 gives 1..4. Keys move the
				// selection one step at a time, so one row of scroll keeps it visible.
				this.DisplayStartIndex++;
				this.DisplayEndIndex++;
			}
			// 表示位置の最初が選択中のIndexより前の場合は、リストを一つ前にずらす
			else if (this.SelectedIndex < this.DisplayStartIndex)
			{
				// マイナスにならないように
				if (this.DisplayStartIndex > 0) this.DisplayStartIndex--;
				if (this.DisplayEndIndex > 0) this.DisplayEndIndex--;
			}
		}

		/// <summary>Double buffer用の描画</summary>
		private void DrawImage()
		{
			// Redraws the whole bitmap from the top in this order: the up-arrow row, one row per
			// visible item, the down arrow, then a frame inset by one pixel so that its right and
			// bottom edges stay inside.
			Graphics g = Graphics.FromImage(DoubleBufferImage);
			g.Clear(SystemColors.Window);


			SetDisplayIndex();

			int posY = 0;

			// 上矢印
			if (this.HeightOverFlow)
			{
				// The up arrow is greyed while the first item is in view; it only marks whether
				// scrolling back is possible.
				DrawArrowUp(g, 0, this.DisplayStartIndex > 0);
				posY += this.MaxItemSize.Height;
			}

			// メニュー項目の描画処理
			for (int i = this.DisplayStartIndex; i < this.DisplayEndIndex; i++)
			{
				MenuItem item = MenuItems[i];
				Color color = Color.Empty;

				// The selected row gets an ActiveCaption background. Disabled items get grey text
				// whether or not they are selected.
				if (SelectedIndex == i)
				{
					color = item.Enabled ? SystemColors.ActiveCaptionText : SystemColors.GrayText;
					g.FillRectangle(
						SystemBrushes.ActiveCaption,
						0, posY,
						this.Width, this.MaxItemSize.Height);
				}
				else
				{
					color = item.Enabled ? SystemColors.ControlText : SystemColors.InactiveBorder;
				}

				// With Margin 5 and TextMarginX 4, the text starts 20 px in, is Width - 40 wide
				// and starts 5 px below the top of the row.
				DrawString(
					g,
					MenuItems[i].Text,
					color,
					new RectangleF(
						this.Margin * this.TextMarginX,
						(posY + this.Margin),
						this.Width - (this.Margin * this.TextMarginX * 2),
						(this.MaxItemSize.Height - this.Margin)));

				posY += MaxItemSize.Height;
			}

			// 下矢印
			if (this.HeightOverFlow)
			{
				DrawArrowDown(g, posY, ((this.MenuItems.Count - 1 <= this.SelectedIndex) ? false : true));
			}

			Rectangle rect = this.ClientRectangle;
			rect.Width -= 1;
			rect.Height -= 1;
			g.DrawRectangle(SystemPens.WindowFrame, rect);

			g.Dispose();
		}
		#endregion

		#region ユーティリティ
		/// <summary>１番文字数の長いもののサイズを返す処理</summary>
		private int GetItemMaxLengthIndex()
		{
			int MaxLength = 0;
			int MaxLengthIndex = 0;

			int count = 0; // SelectedIndexの設定のために、保持しているメニュー番号を取得、インデックス番号からのスタート
			this.MenuItems.ForEach(delegate(ContextMenuItem item)
			{
				if (MaxLength < item.Text.Length)
				{
					MaxLength = item.Text.Length;
					MaxLengthIndex = count;
				}
				count++;
			});

			return MaxLengthIndex;

		}

		/// <summary>最大の文字数でのサイズを返す</summary>
		private SizeF GetItemMaxLength()
		{
			// Returns the measured size of the widest item text, with that item's height; an empty
			// list gives 0 x 0.
			SizeF textSize = new SizeF();
			SizeF resultSize = new SizeF();

			this.MenuItems.ForEach(
				delegate(ContextMenuItem item)
				{
					using (Graphics g = Graphics.FromImage(this.DoubleBufferImage))
					{
						textSize = g.MeasureString(item.Text, this.Font);
					}
					if (resultSize.Width < textSize.Width)
					{
						resultSize = textSize;
					}
				});

			return resultSize;
		}
		#endregion

		#region 表示・非表示
		/// <summary>指定したCtrlの座標を起点にメニューを表示する処理</summary>
		/// <param name="ctrl">表示元となるコントロール</param>
		public void Show(Control ctrl, Point pos)
		{

			// Parent = this(表示元となるCtrl)
			this.Parent = ctrl;

			// 項目の最大幅を取得(幅)
			SizeF size = GetItemMaxLength();
			// Rows are 2 * 5 * 4 = 40 px wider and 5 * 2 = 10 px taller than the widest text, so
			// text measuring 60 x 16 gives 100 x 26 rows.
			this.MaxItemSize = new Size((int)size.Width, (int)size.Height);
			this.MaxItemSize.Width += this.Margin * this.TextMarginX * 2;
			this.MaxItemSize.Height += this.Margin * this.TextMarginY;

			// 親コントロールからスペースを取得
			this.HeightOverFlow = false;
			// 表示するサイズ
			Size dispSize = new Size(0, 0);
			// With no room for one row below pos, the menu opens at the top of the parent instead.
			if (this.Parent.Height < this.MaxItemSize.Height + pos.Y) pos.Y = 0;
			// In a 320 px parent with pos.Y 0 and 26 px rows, 12 rows (312 px) fit and a 13th
			// would need 338. So with 20 items the loop stops there, and after the two arrow rows
			// MaxDisplay is 10.
			for (int i = 0; this.MenuItems.Count > i; i++)
			{
				// (Parentのサイズ[100%])< (現在の表示部分の高さ) + (追加予定の項目の高さ) + (表示開始座標(高さ)
				if (this.Parent.Height < (dispSize.Height + this.MaxItemSize.Height) + pos.Y)
				{
					// 矢印が必要なので表示数を一つ減らす
					this.HeightOverFlow = true;
					break;
				}
				dispSize.Height += this.MaxItemSize.Height;
			}

			// 幅
			if (this.Parent.Width < this.MaxItemSize.Width + pos.X)
			{
				// 親10割に対してOPTIONPopupを10割としたときの幅 - OPTIONPopupの左側の位置
				dispSize.Width = (this.Parent.Width / 10 * 9 - pos.X);
			}
			else
			{
				// A menu that fits keeps its row width; otherwise it takes nine tenths of the
				// parent less pos.X, e.g. 240 / 10 * 9 - 100 = 116.
				dispSize.Width = this.MaxItemSize.Width;
			}

			// 表示最大数
			this.MaxDisplay = dispSize.Height / this.MaxItemSize.Height;
			if (HeightOverFlow) MaxDisplay -= 2; //  上下の矢印が存在する場合。
			// 表示Index領域を設定する
			this.SelectedIndex = 0;
			this.DisplayStartIndex = this.SelectedIndex;
			// The SelectedIndex assignment above has already drawn once with the range
			// 0..MaxDisplay. Here the end is set again, capped at the item count.
			this.DisplayEndIndex = ((this.DisplayStartIndex + this.MaxDisplay > this.MenuItems.Count) ? this.MenuItems.Count : this.DisplayStartIndex + this.MaxDisplay);


			this.Location = pos;
			OnPopup();
			this.Size = dispSize;

			// 表示ON
			this.BringToFront();
			this.Visible = true;
			// Focus routes keys to OnKeyDown; from here on, losing focus closes the menu.
			this.Focus();
		}

		/// <summary>メニューのクローズ処理。</summary>
		public void Close()
		{
			this.Visible = false;
			// With Parent cleared the menu leaves the parent's controls, and SourceContrl returns
			// null until the next Show.
			this.Parent = null;

			OnClosed();
		}
		#endregion

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合は true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				// The setter disposes the double buffer.
				DoubleBufferImage = null;
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ContextMenuSP
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ContextMenuSP";
			this.Size = new System.Drawing.Size(80, 80);
			this.ResumeLayout(false);

		}

		#endregion
	}

	#region コントロールのイベント
	/// <summary>
	/// コンテキストのアイテム欄を示すクラス(※使用する予備)
	/// </summary>
	public class ContextMenuItem : MenuItem
	{
		/// <summary>OnClick()イベントを明示的に発生させる</summary>
		public void DoClick()
		{
			// Raises Click through the protected OnClick, so the item's handlers run when Return
			// selects it in this menu.
			OnClick(EventArgs.Empty);
		}

		/// <summary>コンストラクタ</summary>
		public ContextMenuItem()
			: base()
		{ }

	}
	#endregion
}
