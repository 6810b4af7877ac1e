/*
 * A drop-down list offering three fixed encoding names and mapping the shown text to a
 * System.Text.Encoding. The names appear only once EncodingEnabled is set true, which also selects
 * Unicode. Each time the list opens while enabled, the items are rebuilt and the earlier selected
 * index restored. SelectedEncoding compares the text against the names and falls back to
 * Encoding.Default.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace dalreRen.iComboBox
{
    public class EncodingComboBox : ComboBox
    {
        private bool _encodingEnabled;

        private System.ComponentModel.IContainer components;

        public EncodingComboBox()
        {
            InitializeComponent();

            // DropDownList style stops the user from typing text that SelectedEncoding would not
            // recognize.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DropDown += EncodingComboBox_DropDown;
        }

        private void EncodingComboBox_DropDown(object sender, EventArgs e)
        {
            if(EncodingEnabled)
            {
                // Saved because clearing the items resets the selection; the names are re-added in
                // the same order, so the old index points to the same name.
                int iselected = this.SelectedIndex;
                this.Items.Clear();
                if (this.Items.IndexOf("BigEndianUnicode") < 0)
                    this.Items.Add(@"BigEndianUnicode");
                if (this.Items.IndexOf("ANSI/ASCII") < 0)
                    this.Items.Add(@"ANSI/ASCII");
                if (this.Items.IndexOf("Unicode") < 0)
                    this.Items.Add(@"Unicode");
                this.SelectedIndex = iselected;
            }
        }

        public bool EncodingEnabled { get => _encodingEnabled; set { _encodingEnabled = value;

                if (_encodingEnabled)
                {
                    if (this.Items.IndexOf("BigEndianUnicode") < 0)
                        this.Items.Add(@"BigEndianUnicode");
                    if (this.Items.IndexOf("ANSI/ASCII") < 0)
                        this.Items.Add(@"ANSI/ASCII");
                    if (this.Items.IndexOf("Unicode") < 0)
                        this.Items.Add(@"Unicode");
                    // With DropDownList style, assigning Text selects the matching item, making
                    // Unicode the initial choice.
                    this.Text = "Unicode";
                }
            } }

        public Encoding SelectedEncoding
        {
            get
            {
                // ANSI/ASCII and any text that matches none of the names yield Encoding.Default.
                var encodingReturn = Encoding.Default;
                if (this.Text == @"BigEndianUnicode") encodingReturn = Encoding.BigEndianUnicode;
                else if (this.Text == @"ANSI/ASCII") encodingReturn = Encoding.Default;
                else if (this.Text == @"Unicode") encodingReturn = Encoding.Unicode;
                return encodingReturn;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Visual Studio Generated Code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
