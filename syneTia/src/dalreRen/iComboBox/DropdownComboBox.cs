/*
 * Shows the selected string in a label beside a right-anchored image button, and a click on the
 * control, the label or the button builds a popup list from DropItems just below the control. Each
 * popup entry carries its list index as its tag and is checked when it equals SelectedIndex. When
 * an entry is clicked, the index is stored, the label text updated and DropdownChangedEvent
 * raised, but only if the index changed. DropItems must be set before SelectedIndex takes a new
 * value, since the setter reads its count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using dalreRen.iContextMenuStrip;

namespace dalreRen.iComboBox
{
    public class DropdownComboBox:UserControl
    {
        /// <summary>
        /// Receives the newly chosen index; it is raised only for picks made in the popup, not when
        /// SelectedIndex is set in code.
        /// </summary>
        public delegate void DropdownChangedEventHandler(object sender, int index);
        public event DropdownChangedEventHandler DropdownChangedEvent;

        /// <summary>
        /// Gap in pixels kept between the drop button's right edge and the control's right edge.
        /// </summary>
        readonly int _dropButtonMarginRight;
        List<string> _dropItems;
        /// <summary>
        /// Starts at -1, meaning nothing is chosen and the label stays empty.
        /// </summary>
        int _selectedIndex;

        iButton.ImageButton _imgbtnDrop;
        Label _lblContent;

        System.ComponentModel.IContainer components;

        public DropdownComboBox()
        {
            this._dropButtonMarginRight = 10;
            this._selectedIndex = -1;
            //
            // This call is required by the Windows Form Designer.
            //
            InitializeComponent();

            InitForm();
            InitContent();
        }

        public Color TextColor
        {
            set { if (_lblContent != null) _lblContent.ForeColor = value; }
        }

        public Image DropImage
        {
            set
            {
                if (_imgbtnDrop != null)
                {
                    _imgbtnDrop.ImageNormal = value;
                    _imgbtnDrop.Width = value.Width;
                    // Right-aligns the button, e.g. a 259-wide client area and a 16-wide image
                    // give Left = 259 - 16 - 10 = 233.
                    _imgbtnDrop.Left = (ClientSize.Width - _imgbtnDrop.Width)-DropButtonMarginRight;
                }
            }
        }

        private int DropButtonMarginRight
        {
            get { return _dropButtonMarginRight; }
        }

        public List<string> DropItems
        {
            set { _dropItems = value; }
            private get { return _dropItems; }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value) return;//有变化时才处理
                _selectedIndex = value;
                // Any index outside the list, such as -1, clears the label rather than indexing
                // past the list.
                if (_selectedIndex<0 || _selectedIndex>= DropItems.Count )
                {
                    _lblContent.Text = "";
                    return;
                }
                _lblContent.Text = DropItems[_selectedIndex];
            }
        }

        /// <summary>
        /// Reads back the label, so it is empty while no valid index is chosen.
        /// </summary>
        public String SelectedText {
            get { return _lblContent?.Text ?? ""; }
        }

        void DropdownClick(object sender, EventArgs e)
        {
            if (DropItems == null || DropItems.Count == 0) return;//空项则不处理
            var menus = new PoppedContainer.MenuList();
            // Each entry is tagged with its position so OnClickEvent can recover the chosen index.
            menus.AddRange(DropItems.Select((t, i) => OnCreateMenuItem(t, i)));

            var container = new PoppedContainer(menus, ColorTranslator.FromHtml("#3498db"))
            {
                Width = ClientSize.Width
            };

            container.MenuClickEvent += OnClickEvent;
            var popper = new PoperContainer(container);
            // Opens the popup at the control's lower-left corner so the list hangs directly below
            // it, as wide as the control.
            popper.Show(this, new Point(0, ClientSize.Height), ToolStripDropDownDirection.BelowRight);
        }

        void InitForm()
        {
            DoubleBuffered = true;

            Cursor = Cursors.Hand;
            // Set before InitContent so the label, which takes its parent's font, is sized with
            // it.
            Font = new Font("微软雅黑", 12,GraphicsUnit.Pixel);
            Click += DropdownClick;
            // Only the label's vertical centering follows size changes; the button keeps its place
            // through its anchors.
            SizeChanged += ResetChildLocation;
        }

        void InitContent()
        {
            // Anchored top, bottom and right so it stretches with the height and stays at the
            // right edge on resize.
            _imgbtnDrop = new iButton.ImageButton
            {
                Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right),
                Cursor = Cursors.Hand,
                Height = ClientSize.Height,
                Parent = this,
                SizeMode = PictureBoxSizeMode.CenterImage,
                Top = 0
            };
            _imgbtnDrop.Click += DropdownClick;

            _lblContent = new Label
            {
                AutoSize = true,
                Cursor = Cursors.Hand,
                Left = 0,
                Parent = this,
                Text = "",
            };
            _lblContent.Click += DropdownClick;
        }

        #region Methods

        PoppedContainer.MenuItem OnCreateMenuItem(string t, int i)
        {
            return new PoppedContainer.MenuItem
            {
                Text = t,
                Tag = i,
                Checked = SelectedIndex == i
            };
        }

        void OnClickEvent(object m, object t)
        {
            // The tag set in OnCreateMenuItem is the entry's index, so picking the already checked
            // entry raises nothing.
            if (SelectedIndex == (int) t) return;//未有改变不处理
            // Going through the property updates the label before listeners are told.
            SelectedIndex = (int)t;
            DropdownChangedEvent?.Invoke(this, (int)t);
        }

        void ResetChildLocation(object sender, EventArgs e)
        {
            // Centers the label vertically, e.g. a 25-high client area and an 18-high label give
            // Top = (25 - 18) / 2 = 3.
            _lblContent.Top = (ClientSize.Height - _lblContent.Height) / 2;
        }

        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Visual Studio Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DropCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DropCombo";
            this.Size = new System.Drawing.Size(259, 25);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
