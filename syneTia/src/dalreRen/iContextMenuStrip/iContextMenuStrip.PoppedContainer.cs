/*
 * A popup panel that turns a MenuList into a column of flat buttons and reports clicks through
 * MenuClickEvent. Each button carries its item's Tag and is highlighted when the item is Checked.
 * On click it raises the event with that Tag and, when CloseOnClick is true, disposes the panel.
 * The panel sets its own height from the item count, while the caller sets its width. A light
 * border is painted around the client area.
 */
namespace dalreRen.iContextMenuStrip
{
	#region

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using dalreRen.iButton;

	#endregion

	public class PoppedContainer : UserControl
	{
		/// <summary>
		/// Defaults to true, so a click disposes the panel right after the event is raised.
		/// </summary>
		private Boolean _closeOnClick = true;
		private static readonly Color ButtonForeColor = Color.FromArgb(76, 76, 76);
		private static readonly Color ButtonBackColor = Color.FromArgb(255, 255, 255);
		private static readonly Color ButtonMouseOverBackColor = Color.FromArgb(240, 240, 240);
		/// <summary>
		/// Text color for items marked Checked.
		/// </summary>
		private static readonly Color ButtonActiveForeColor = Color.FromArgb(243, 86, 67);

		#region 建构函式

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PoppedContainer()
		{
			this._closeOnClick = true;

			this.InitializeComponent();
			this.InitForm();
			this.InitContent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PoppedContainer(MenuList menuList)
			: this()
		{
			// The parameterless constructor runs first, so the font and colors are in place before
			// the buttons are added.
			this.InitContent(menuList);
		}

		#endregion

		#region Property

		public Boolean CloseOnClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._closeOnClick; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._closeOnClick = value; }
		}

		#endregion

		#region 成员函数

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitForm()
		{
			this.DoubleBuffered = true;
			this.BackColor = ButtonBackColor;
			this.Font = new Font(FontName.Label, 12, GraphicsUnit.Pixel);

			this.Paint += (sender, e) =>
				{
					Graphics g = e.Graphics;

					g.SmoothingMode = SmoothingMode.HighQuality;

					//外框线
					using (var pen = new Pen(Color.FromArgb(230, 230, 230)))
					{
						// Width and height are reduced by one so the right and bottom border lines
						// fall inside the client area.
						g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
					}
				};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitContent()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitContent(MenuList menuList)
		{
			for (Int32 i = 0; i < menuList.Count; i++)
			{
				MenuItem menuItem = menuList[i];

				// Rows are 30 pixels tall, start 10 pixels down and sit 1 pixel in from the left
				// to clear the border, so item 2 sits at y = 70. Each button is two pixels
				// narrower than the panel to leave room for the side borders. The Right anchor
				// keeps the buttons spanning the panel when Width is changed after construction.
				var btn = new NoFocusCueButton
					{
						Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right,
						BackColor = ButtonBackColor,
						FlatAppearance = { BorderSize = 0, MouseOverBackColor = ButtonMouseOverBackColor },
						FlatStyle = FlatStyle.Flat,
						ForeColor = menuItem.Checked ? ButtonActiveForeColor : ButtonForeColor,
						Location = new Point(1, 10 + 30*i),
						Margin = new Padding(0),
						Parent = this,
						Size = new Size(ClientSize.Width - 1 - 1, 30),
						Tag = menuItem.Tag,
						Text = menuItem.Text
					};
				btn.Click += (sender, e) =>
					{
						// menuItem is declared inside the loop, so each handler sends its own
						// item's Tag.
						MenuClickEvent?.Invoke(this, menuItem.Tag);
						if (CloseOnClick)
						{
							Dispose();
						}
					};
			}
			// Adds 10 pixels of padding above and below the rows; three items give 30*3 + 20 =
			// 110.
			Height = 30*menuList.Count + 10 + 10;
		}

		#endregion

		#region Event

		/// <summary>
		/// Plain data for one entry; Tag is passed back unchanged by MenuClickEvent.
		/// </summary>
		public class MenuItem
		{
			#region 栏位

			private string _text;
			private object _tag;
			private bool _checked;

			#endregion

			#region 属性

			public string Text
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return this._text; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set { this._text = value; }
			}

			public object Tag
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return this._tag; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set { this._tag = value; }
			}

			public bool Checked
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return this._checked; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set { this._checked = value; }
			}

			#endregion
		}

		public class MenuList : List<MenuItem> {}

		/// <summary>
		/// tag is the Tag of the clicked MenuItem, and sender is this panel.
		/// </summary>
		public delegate void MenuClickEventHandler(object sender, object tag);

		public event MenuClickEventHandler MenuClickEvent;

		#endregion

		#region Override

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer 产生的程式码

		private IContainer components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}

		#endregion
	}
}
