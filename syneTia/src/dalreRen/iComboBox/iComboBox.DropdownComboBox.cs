/*
 * A dropdown control: a label shows the chosen string and an image button sits at the right edge.
 * Clicking the control, its label or its button builds a popup list from DropItems, marks the
 * current selection, and shows the list just below the control. Picking a different entry updates
 * SelectedIndex, which rewrites the label, and then raises DropdownChangedEvent with the new
 * index. DropItems must be assigned before SelectedIndex is set or the popup can open.
 */
namespace dalreRen.iComboBox
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using dalreRen.iButton;
	using dalreRen.iContextMenuStrip;

	public class DropdownComboBox : UserControl
	{
		/// <summary>
		/// Gap in pixels kept between the drop button's right side and the control's right edge.
		/// </summary>
		private readonly Int32 _dropButtonMarginRight = 10;
		private List<string> _dropItems;
		/// <summary>
		/// -1 means nothing is selected, and the label is empty in that state.
		/// </summary>
		private Int32 _selectedIndex = -1;
		private ImageButton _imgbtnDrop;
		private Label _lblContent;

		#region Property

		private Int32 DropButtonMarginRight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._dropButtonMarginRight; }
		}

		public Color TextColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this._lblContent == null)
				{
					return;
				}
				this._lblContent.ForeColor = value;
			}
		}

		public Image DropImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this._imgbtnDrop == null)
				{
					return;
				}
				this._imgbtnDrop.ImageNormal = value;
				this._imgbtnDrop.Width = value.Width;
				// Right-aligns the button: with the default 259-pixel width and a 16-pixel image,
				// Left = 259 - 16 - 10 = 233.
				this._imgbtnDrop.Left = ClientSize.Width - this._imgbtnDrop.Width - this.DropButtonMarginRight;
			}
		}

		public List<string> DropItems
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			private get { return this._dropItems; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._dropItems = value; }
		}

		public Int32 SelectedIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			private get { return this._selectedIndex; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Reassigning the current index does nothing, so the label is not rewritten.
				if (this._selectedIndex == value)
				{
					return;
				}
				this._selectedIndex = value;
				// Any out-of-range index clears the label; with three items, both -1 and 3 give
				// empty text.
				if ((this._selectedIndex < 0) || (this._selectedIndex >= this.DropItems.Count))
				{
					this._lblContent.Text = "";
					return;
				}
				this._lblContent.Text = this.DropItems[this._selectedIndex];
			}
		}

		public string SelectedText
		{
			// Reads the label rather than the list, so it is empty whenever no valid index is
			// selected.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._lblContent?.Text ?? ""; }
		}

		#endregion

		#region 成员函数

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DropdownClick(object sender, EventArgs e)
		{
			// With no items there is nothing to show, so no popup opens.
			if ((this.DropItems == null) || (this.DropItems.Count == 0))
			{
				return;
			}

			var menuList = new PoppedContainer.MenuList();

			// Each entry's Tag carries its list index, which comes back through MenuClickEvent and
			// is cast to Int32 below.
			menuList.AddRange(this.DropItems.Select((t, i) => new PoppedContainer.MenuItem
				{
					Text = t,
					Tag = i,
					Checked = (this.SelectedIndex == i)
				}));

			// Width is set after the constructor has built the buttons; their Right anchor lets
			// them stretch to this width.
			var poppedContainer = new PoppedContainer(menuList) {Width = ClientSize.Width};
			poppedContainer.MenuClickEvent += (m, t) =>
				{
					// Picking the entry that is already selected raises no change event.
					if (this.SelectedIndex == (Int32) t)
					{
						return;
					}
					this.SelectedIndex = (Int32) t;
					this.DropdownChangedEvent?.Invoke(this, (Int32)t);
				};

			var poper = new PoperContainer(poppedContainer);
			// Opens at the control's bottom-left corner so the list hangs directly beneath it.
			poper.Show(this, new Point(0, ClientSize.Height), ToolStripDropDownDirection.BelowRight);
		}

		#endregion

		#region 生命周期

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DropdownComboBox()
		{
			this._selectedIndex = -1;
			// InitializeComponent runs first so that InitContent sizes the button from the
			// 25-pixel default height.
			this.InitializeComponent();
			this.InitForm();
			this.InitContent();
		}

		#endregion

		#region Win Init

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitForm()
		{
			this.DoubleBuffered = true;
			this.Cursor = Cursors.Hand;
			this.Font = new Font(FontName.Label, 12, GraphicsUnit.Pixel);

			// The same handler is attached to the label and the button in InitContent, so a click
			// anywhere on the control opens the list.
			Click += this.DropdownClick;
			SizeChanged += (sender, e) =>
				{
					// Keeps the auto-sized label vertically centered; a 15-pixel label in a
					// 25-pixel control gets Top 5.
					this._lblContent.Top = (ClientSize.Height - this._lblContent.Height)/2;
				};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitContent()
		{
			this._imgbtnDrop = new ImageButton
				{
					Parent = this,
					Cursor = Cursors.Hand,
					Height = ClientSize.Height,
					Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom,
					SizeMode = PictureBoxSizeMode.CenterImage,
					Top = 0
				};
			this._imgbtnDrop.Click += this.DropdownClick;

			this._lblContent = new Label
				{
					Parent = this,
					AutoSize = true,
					Cursor = Cursors.Hand,
					Left = 0,
					Text = ""
				};
			this._lblContent.Click += this.DropdownClick;
		}

		#endregion

		#region Event

		/// <summary>
		/// index is the newly selected position in DropItems.
		/// </summary>
		public delegate void DropdownChangedEventHandler(Object sender, Int32 index);

		public event DropdownChangedEventHandler DropdownChangedEvent;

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
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6.0F, 12.0F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "DropComboBox";
			this.Size = new Size(259, 25);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
