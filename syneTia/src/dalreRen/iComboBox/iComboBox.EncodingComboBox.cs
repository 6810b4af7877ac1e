/*
 * A read-only combo box that offers three text encodings and maps the chosen name to a
 * System.Text.Encoding. Turning EncodingEnabled on fills the items and selects "UTF-8". While the
 * flag is on, every dropdown rebuilds the three items and restores the previous index.
 * SelectedEncoding then reads the displayed text.
 */
namespace dalreRen.iComboBox
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Windows.Forms;

	public class EncodingComboBox : ComboBox
	{
		private Boolean _encodingEnabled;

		#region 生命周期

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EncodingComboBox()
		{
			this.InitializeComponent();
			// DropDownList stops free typing, so Text can only be one of the listed names or
			// empty.
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DropDown += this.EncodingComboBox_DropDown;
		}

		#endregion

		#region Event Handler

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EncodingComboBox_DropDown(object sender, EventArgs e)
		{
			if (this.EncodingEnabled == true)
			{
				// Clearing the items drops the selection, so the index is saved here and put back
				// afterwards; -1 stays unselected.
				Int32 selIndex = this.SelectedIndex;
				this.Items.Clear();
				if (this.Items.IndexOf("Unicode big-endian") < 0)
				{
					this.Items.Add("Unicode big-endian");
				}
				if (this.Items.IndexOf("ANSI") < 0)
				{
					this.Items.Add("ANSI");
				}
				if (this.Items.IndexOf("UTF-8") < 0)
				{
					this.Items.Add("UTF-8");
				}
				this.SelectedIndex = selIndex;
			}
		}

		#endregion

		#region Property

		public Boolean EncodingEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._encodingEnabled; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Setting false only stores the flag; items already added remain in the list.
				this._encodingEnabled = value;
				if (this._encodingEnabled == true)
				{
					if (this.Items.IndexOf("Unicode big-endian") < 0)
					{
						this.Items.Add("Unicode big-endian");
					}
					if (this.Items.IndexOf("ANSI") < 0)
					{
						this.Items.Add("ANSI");
					}
					if (this.Items.IndexOf("UTF-8") < 0)
					{
						this.Items.Add("UTF-8");
					}

					// In DropDownList mode this selects the matching "UTF-8" item.
					this.Text = "UTF-8";
				}
			}
		}

		public Encoding SelectedEncoding
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Text that matches none of the three names, such as an empty selection, falls
				// back to Encoding.Default, the same result as "ANSI".
				Encoding encoding = Encoding.Default;
				if (this.Text == "Unicode big-endian")
				{
					encoding = Encoding.BigEndianUnicode;
				}
				else if (this.Text == "ANSI")
				{
					encoding = Encoding.Default;
				}
				else if (this.Text == "UTF-8")
				{
					encoding = Encoding.UTF8;
				}
				return encoding;
			}
		}

		#endregion

		#region Override

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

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
			this.ResumeLayout(false);
		}

		#endregion
	}
}
