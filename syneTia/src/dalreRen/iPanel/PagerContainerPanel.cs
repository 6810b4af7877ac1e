/*
 * Keeps a caller-supplied list of controls and shows one page of them at a time, stacked top to
 * bottom in the scrolling inner panel, with a pager strip docked below. AddRange and the page-size
 * combo box both recompute the page count from the control count and the page size, then redraw
 * the current page through Goto. The first, previous, next and last links call Goto and then copy
 * the new zero-based index into the one-based page number box. That box's ValueChanged handler
 * sees the values match and does nothing, while a value the user types makes it call Goto itself.
 * No paging happens until a page size is chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace dalreRen.iPanel
{
    /// <summary>
    /// 拥有页面功能的容器面板控件。<para />
    /// 提供1-N个控件的分页容纳和展示的同时，提供统一的页码操作面板和分页大小的调整功能。
    /// </summary>
    public class PagerContainerPanel : UserControl
    {
        #region - 构造函数 -

        /// <summary>
        /// 创建一个新的<see cref="PagerContainerPanel"/>对象。
        /// </summary>
        public PagerContainerPanel()
        {
            // Holds every paged control; only the current page's share is placed in panelContainer
            // at any time.
            this._controls = new List<Control>();
            // -1 means no page is shown yet. The number box starts at 0, so the first page count
            // update raises its Minimum to 1, which moves the value to 1 and makes ValueChanged
            // open page 0.
            this._currentPageIndex = -1;

            InitializeComponent();

            // Start with an empty list so the CapacityPerPageList getter and the CapacityPerPage
            // setter always have a list to check.
            if (this._capacityPerPageList == null) { this._capacityPerPageList = new List<int>(); }

            // numCurrentPageIndex
            numCurrentPageIndex.MouseWheel += new MouseEventHandler(this.numCurrentPageIndex_MouseWheel);
            numCurrentPageIndex.ValueChanged += new EventHandler(this.numCurrentPageIndex_ValueChanged);

            // cmbCapacityPerPage
            cmbCapacityPerPage.SelectedIndexChanged += new EventHandler(this.cmbCapacityPerPage_SelectedIndexChanged);

            // linklblFirst
            linklblFirst.Click += new EventHandler(this.linklblFirst_Click);

            // linklblPrev
            linklblPrev.Click += new EventHandler(this.linklblPrev_Click);

            // linklblNext
            linklblNext.Click += new EventHandler(this.linklblNext_Click);

            // linklblLast
            linklblLast.Click += new EventHandler(this.linklblLast_Click);
        }

        #endregion

        #region - 公共属性 -

        /// <summary>
        /// 获取当前页面编号。
        /// </summary>
        public int CurrentPageIndex
        {
            // Zero-based; stays -1 until a page has been shown.
            get { return this._currentPageIndex; }
        }

        /// <summary>
        /// 获取总的页面数。
        /// </summary>
        public int TotalPageCount
        {
            get { return this._totalPageCount; }
        }

        /// <summary>
        /// 获取或设置每页容量的大小。
        /// </summary>
        public int CapacityPerPage
        {
            get { return this._capacityPerPage; }
            // Stores the size, then selects it in the combo box only when the list holds it and
            // the combo box has exactly one item per list entry. That selection raises
            // SelectedIndexChanged, which reparses the size and repages; if any check fails, the
            // size is stored without repaging.
            set
            {
                this._capacityPerPage = value;

                if (this._capacityPerPageList == null) { return; }
                if (!this._capacityPerPageList.Contains(this._capacityPerPage)) { return; }
                if (this.cmbCapacityPerPage.Items.Count != this._capacityPerPageList.Count) { return; }

                this.cmbCapacityPerPage.SelectedIndex = this._capacityPerPageList.IndexOf(this._capacityPerPage);
            }
        }

        /// <summary>
        /// 获取或设置每页容量的选择值（例如：10, 20, 50 or 100）。
        /// </summary>
        public List<int> CapacityPerPageList
        {
            // Merges back any combo box entries missing from the list, parsing each item's text as
            // an int, so items added straight to the combo box also appear here.
            get
            {
                foreach (string strCapacity in this.cmbCapacityPerPage.Items)
                {
                    if (!this._capacityPerPageList.Contains(int.Parse(strCapacity))) { this._capacityPerPageList.Add(int.Parse(strCapacity)); }
                }

                return this._capacityPerPageList;
            }
            // Replaces the combo box items with every value as invariant-culture text.
            set
            {
                this._capacityPerPageList = value;
                this.cmbCapacityPerPage.Items.Clear();

                foreach (int intCapacity in this._capacityPerPageList)
                { this.cmbCapacityPerPage.Items.Add(intCapacity.ToString(CultureInfo.InvariantCulture)); }


                if (this._capacityPerPageList == null) { return; }
                if (!this._capacityPerPageList.Contains(this._capacityPerPage)) { return; }
                if (this.cmbCapacityPerPage.Items.Count != this._capacityPerPageList.Count) { return; }

                // Example: with list {10, 20, 50} and CapacityPerPage already 20, index 1 is
                // selected, which triggers repaging.
                this.cmbCapacityPerPage.SelectedIndex = this._capacityPerPageList.IndexOf(this._capacityPerPage);
            }
        }


        /// <summary>
        /// 获取或设置是否显示容器内控件和分页操作控制面板之间的分割线。
        /// </summary>
        public bool ContainerPagerSplitterVisible
        {
            get
            {
                return this.picSplit.Visible;
            }
            set
            {
                this.picSplit.Visible = value;
            }
        }

        /// <summary>
        /// 获取或设置容器内控件和分页操作控制面板之间的分割线的颜色。
        /// </summary>
        public Color ContainerPagerSplitterColor
        {
            get
            {
                return this.picSplit.BackColor;
            }
            set
            {
                this.picSplit.BackColor = value;
            }
        }
        #endregion

        #region - 控件事件 -

        /// <summary>
        /// 首页按钮点击。
        /// </summary>
        /// <param name="sender">事件的源。（此参数没有被使用。）</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。（此参数没有被使用。）</param>
        private void linklblFirst_Click(object sender, System.EventArgs e)
        {
            // Goto runs before the number box is updated, so the box's ValueChanged handler finds
            // the value already matching and does not page again.
            if (this._currentPageIndex != 0) { if (this.Goto(0)) { this.numCurrentPageIndex.Value = this._currentPageIndex + 1; } }
        }

        /// <summary>
        /// 上一页按钮点击。
        /// </summary>
        /// <param name="sender">事件的源。（此参数没有被使用。）</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。（此参数没有被使用。）</param>
        private void linklblPrev_Click(object sender, EventArgs e)
        {
            // On page 0 Goto rejects index -1 and returns false, so nothing changes.
            if (this.Goto(this._currentPageIndex - 1)) { this.numCurrentPageIndex.Value = this._currentPageIndex + 1; }
        }

        /// <summary>
        /// 下一页按钮点击。
        /// </summary>
        /// <param name="sender">事件的源。（此参数没有被使用。）</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。（此参数没有被使用。）</param>
        private void linklblNext_Click(object sender, EventArgs e)
        {
            // On the last page Goto rejects the index past the end, leaving the box untouched.
            if (this.Goto(this._currentPageIndex + 1)) { this.numCurrentPageIndex.Value = this._currentPageIndex + 1; }
        }

        /// <summary>
        /// 尾页按钮点击。
        /// </summary>
        /// <param name="sender">事件的源。（此参数没有被使用。）</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。（此参数没有被使用。）</param>
        private void linklblLast_Click(object sender, EventArgs e)
        {
            // Skipped when already on the last page; Goto rejects the target when there are no
            // pages.
            if (this._currentPageIndex != (this._totalPageCount - 1))
            { if (this.Goto(this._totalPageCount - 1)) { this.numCurrentPageIndex.Value = this._currentPageIndex + 1; } }
        }

        /// <summary>
        /// 页面编号区鼠标滚轮事件，禁止数字区域滚动。
        /// </summary>
        /// <param name="sender">事件的源。</param>
        /// <param name="e">包含事件数据的 <see cref="MouseEventArgs"/>。</param>
        private void numCurrentPageIndex_MouseWheel(object sender, MouseEventArgs e)
        {
            // Marking the wheel event handled stops the NumericUpDown from stepping its value, so
            // the wheel never changes the page.
            HandledMouseEventArgs mouseEventArgs = (HandledMouseEventArgs)e;
            if (mouseEventArgs != null)
            {
                mouseEventArgs.Handled = true;
            }
        }

        /// <summary>
        /// 页面编号值变化。
        /// </summary>
        /// <param name="sender">事件的源。</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。</param>
        private void numCurrentPageIndex_ValueChanged(object sender, EventArgs e)
        {
            // Returns when a link handler set the value after it had already paged, avoiding a
            // second redraw.
            if (((NumericUpDown)sender).Value == (this._currentPageIndex + 1)) { return; }

            // The box's Minimum and Maximum are kept at 1 and the page count, so the index should
            // be in range; a refusal is treated as an error.
            if (!this.Goto((int)((NumericUpDown)sender).Value - 1)) { throw new Exception("页面意外换页失败。"); }
        }

        /// <summary>
        /// 每页容量值变化。
        /// </summary>
        /// <param name="sender">事件的源。（此参数没有被使用。）</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。（此参数没有被使用。）</param>
        private void cmbCapacityPerPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 计算分页总数
            this._capacityPerPage = int.Parse(((ComboBox)sender).SelectedItem.ToString());
            // A size of 0 leaves the page count and the box limits as they were.
            if (this._capacityPerPage != 0)
            {
                // Ceiling division: 23 controls at 10 per page gives 2.3, rounded up to 3 pages.
                this._totalPageCount = (int)Math.Ceiling(this._controls.Count / (double)this._capacityPerPage);

                this.lblTotalPageCount.Text = this._totalPageCount.ToString(CultureInfo.InvariantCulture);
                // With no controls the count is 0, so Minimum becomes 0 rather than 1 and never
                // exceeds Maximum.
                this.numCurrentPageIndex.Minimum = Math.Min(1, this._totalPageCount);
                this.numCurrentPageIndex.Maximum = this._totalPageCount;
            }

            // With no pages there is nothing to lay out.
            if (this._totalPageCount <= 0) { return; }

            // Goto
            if (((this._currentPageIndex + 1) == this.numCurrentPageIndex.Value)) { if (!this.Goto((int)this.numCurrentPageIndex.Value - 1)) { throw new Exception("页面意外换页失败。"); } }
        }
        #endregion

        #region - 公共方法 -

        /// <summary>
        /// 向容器添加控件集合。
        /// </summary>
        /// <param name="controls">需要添加到容器中的控件集合。</param>
        /// <param name="clear">是否先清空容器内的其他控件，以指定的集合重置容器。</param>
        public void AddRange(List<Control> controls, bool clear = true)
        {
            // The list itself must not be null.
            if (controls == null) { throw new ArgumentNullException("controls"); }

            // Passing true replaces the set; passing false appends after the existing controls,
            // which can raise the page count.
            if (clear) { this._controls.Clear(); }

            foreach (Control control in controls)
            {
                // Left 0 and the three-sided anchor make each control start at the panel's left
                // edge; Goto then sets its width to the container's client width.
                control.Left = 0;
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }

            // The caller's own instances are stored, so changes made to them later show when their
            // page is displayed.
            this._controls.AddRange(controls);

            // 计算分页总数
            if (this._capacityPerPage != 0)
            {
                // Same recomputation as the combo box handler; before a size is chosen the page
                // count stays 0 and nothing is shown.
                this._totalPageCount = (int)Math.Ceiling(this._controls.Count / (double)this._capacityPerPage);

                this.lblTotalPageCount.Text = this._totalPageCount.ToString(CultureInfo.InvariantCulture);
                // With no controls left no page is shown, so the number box may drop to 0 without
                // paging.
                if (this._totalPageCount <= 0) { this._currentPageIndex = -1; this.panelContainer.Controls.Clear(); }
                this.numCurrentPageIndex.Minimum = Math.Min(1, this._totalPageCount);
                this.numCurrentPageIndex.Maximum = this._totalPageCount;
            }

            if (this._totalPageCount <= 0) { return; }

            // Goto
            if (((this._currentPageIndex + 1) == this.numCurrentPageIndex.Value)) { if (!this.Goto((int)this.numCurrentPageIndex.Value - 1)) { throw new Exception("页面意外换页失败。"); } }
        }
        #endregion

        #region - 内部方法 -

        /// <summary>
        /// 翻页。
        /// </summary>
        /// <param name="pageIndex">页面编号。</param>
        private bool Goto(int pageIndex)
        {
            // Shows the given zero-based page and returns true, or returns false with no change
            // when the index is outside 0 to the page count minus 1.
            try
            {
                // 判断是否越界
                if (pageIndex < 0 || pageIndex >= this._totalPageCount)
                {
                    return false;
                }

                // The index is stored before layout so the link handlers can copy it into the
                // number box afterwards.
                this._currentPageIndex = pageIndex;

                // 将分组控件添加到容器上
                this.panelContainer.Controls.Clear();

                // Example: page 2 at 10 per page with 23 controls gives from 20 and to min(30, 23)
                // = 23, so controls 20 to 22 are shown.
                int fromIndex = (this._currentPageIndex * this._capacityPerPage);
                int toIndex = Math.Min(((this._currentPageIndex + 1) * this.CapacityPerPage), this._controls.Count);
                // The first control sits at the top; each later one is placed just below the
                // previous one's bottom edge.
                this._controls[fromIndex].Top = 0;
                this._controls[fromIndex].Width = this.panelContainer.ClientRectangle.Width;
                this.panelContainer.Controls.Add(this._controls[fromIndex]);

                for (int i = (fromIndex + 1); i < toIndex; i++)
                {
                    this._controls[i].Top = this._controls[i - 1].Top + this._controls[i - 1].Height;
                    this._controls[i].Width = this.panelContainer.ClientRectangle.Width;

                    this.panelContainer.Controls.Add(this._controls[i]);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Rethrows with the same message, keeping the original as the inner exception.
                throw new Exception(ex.Message, ex);
            }
        }
        #endregion

        #region - 异步委托 -

        private delegate void AddControlHandle(Control control);
        /// <summary>
        /// Adds a control to the container on the thread that owns it, calling itself back through
        /// Invoke when called from another thread.
        /// </summary>
        private void AddControl(Control control)
        {
            if (panelContainer.InvokeRequired)
            {
                var method = new AddControlHandle(AddControl);
                panelContainer.Invoke(method, new object[] { control });
            }
            else
            {
                panelContainer.Controls.Add(control);
            }
        }

        #endregion

        #region - 私有字段 -

        /// <summary>
        /// 待分页控件集合。
        /// </summary>
        private readonly List<Control> _controls;

        /// <summary>
        /// 当前页面编号。
        /// </summary>
        private int _currentPageIndex;

        /// <summary>
        /// 总页数。
        /// </summary>
        private int _totalPageCount;

        /// <summary>
        /// 每页容量。
        /// </summary>
        private int _capacityPerPage;

        /// <summary>
        /// 每页容量选择值集合。
        /// </summary>
        private List<int> _capacityPerPageList;

        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the tooltip component, so disposing it releases the
            // tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelPager = new System.Windows.Forms.Panel();
            this.cmbCapacityPerPage = new System.Windows.Forms.ComboBox();
            this.linklblNext = new System.Windows.Forms.LinkLabel();
            this.linklblLast = new System.Windows.Forms.LinkLabel();
            this.linklblFirst = new System.Windows.Forms.LinkLabel();
            this.linklblPrev = new System.Windows.Forms.LinkLabel();
            this.lblTotalPageCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numCurrentPageIndex = new System.Windows.Forms.NumericUpDown();
            this.picSplit = new System.Windows.Forms.PictureBox();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelPager.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentPageIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSplit)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPager
            // 
            this.panelPager.Controls.Add(this.cmbCapacityPerPage);
            this.panelPager.Controls.Add(this.linklblNext);
            this.panelPager.Controls.Add(this.linklblLast);
            this.panelPager.Controls.Add(this.linklblFirst);
            this.panelPager.Controls.Add(this.linklblPrev);
            this.panelPager.Controls.Add(this.lblTotalPageCount);
            this.panelPager.Controls.Add(this.label1);
            this.panelPager.Controls.Add(this.numCurrentPageIndex);
            this.panelPager.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPager.Location = new System.Drawing.Point(0, 468);
            this.panelPager.Name = "panelPager";
            this.panelPager.Size = new System.Drawing.Size(983, 35);
            this.panelPager.TabIndex = 0;
            // 
            // cmbCapacityPerPage
            // 
            this.cmbCapacityPerPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCapacityPerPage.FormattingEnabled = true;
            this.cmbCapacityPerPage.Location = new System.Drawing.Point(3, 7);
            this.cmbCapacityPerPage.Name = "cmbCapacityPerPage";
            this.cmbCapacityPerPage.Size = new System.Drawing.Size(57, 20);
            this.cmbCapacityPerPage.TabIndex = 7;
            this.toolTip1.SetToolTip(this.cmbCapacityPerPage, "修改每页的容量");
            // 
            // linklblNext
            // 
            this.linklblNext.AutoSize = true;
            this.linklblNext.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblNext.Location = new System.Drawing.Point(247, 11);
            this.linklblNext.Name = "linklblNext";
            this.linklblNext.Size = new System.Drawing.Size(23, 12);
            this.linklblNext.TabIndex = 6;
            this.linklblNext.TabStop = true;
            this.linklblNext.Text = "＞";
            this.toolTip1.SetToolTip(this.linklblNext, "下一页");
            // 
            // linklblLast
            // 
            this.linklblLast.AutoSize = true;
            this.linklblLast.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblLast.Location = new System.Drawing.Point(276, 11);
            this.linklblLast.Name = "linklblLast";
            this.linklblLast.Size = new System.Drawing.Size(29, 12);
            this.linklblLast.TabIndex = 5;
            this.linklblLast.TabStop = true;
            this.linklblLast.Text = "＞＞";
            this.toolTip1.SetToolTip(this.linklblLast, "尾页");
            // 
            // linklblFirst
            // 
            this.linklblFirst.AutoSize = true;
            this.linklblFirst.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblFirst.Location = new System.Drawing.Point(66, 11);
            this.linklblFirst.Name = "linklblFirst";
            this.linklblFirst.Size = new System.Drawing.Size(29, 12);
            this.linklblFirst.TabIndex = 4;
            this.linklblFirst.TabStop = true;
            this.linklblFirst.Text = "＜＜";
            this.toolTip1.SetToolTip(this.linklblFirst, "首页");
            // 
            // linklblPrev
            // 
            this.linklblPrev.AutoSize = true;
            this.linklblPrev.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblPrev.Location = new System.Drawing.Point(101, 11);
            this.linklblPrev.Name = "linklblPrev";
            this.linklblPrev.Size = new System.Drawing.Size(23, 12);
            this.linklblPrev.TabIndex = 3;
            this.linklblPrev.TabStop = true;
            this.linklblPrev.Text = "＜";
            this.toolTip1.SetToolTip(this.linklblPrev, "上一页");
            // 
            // lblTotalPageCount
            // 
            this.lblTotalPageCount.AutoSize = true;
            this.lblTotalPageCount.Location = new System.Drawing.Point(208, 11);
            this.lblTotalPageCount.Name = "lblTotalPageCount";
            this.lblTotalPageCount.Size = new System.Drawing.Size(11, 12);
            this.lblTotalPageCount.TabIndex = 2;
            this.lblTotalPageCount.Text = "1";
            this.toolTip1.SetToolTip(this.lblTotalPageCount, "总页数");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(191, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "/";
            // 
            // numCurrentPageIndex
            // 
            this.numCurrentPageIndex.Location = new System.Drawing.Point(130, 7);
            this.numCurrentPageIndex.Name = "numCurrentPageIndex";
            this.numCurrentPageIndex.Size = new System.Drawing.Size(55, 21);
            this.numCurrentPageIndex.TabIndex = 0;
            this.numCurrentPageIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.numCurrentPageIndex, "选择页码");
            // 
            // picSplit
            // 
            this.picSplit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.picSplit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.picSplit.Location = new System.Drawing.Point(0, 467);
            this.picSplit.Name = "picSplit";
            this.picSplit.Size = new System.Drawing.Size(983, 1);
            this.picSplit.TabIndex = 1;
            this.picSplit.TabStop = false;
            // 
            // panelContainer
            // 
            this.panelContainer.AutoScroll = true;
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(983, 467);
            this.panelContainer.TabIndex = 2;
            // 
            // PagerContainerPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.picSplit);
            this.Controls.Add(this.panelPager);
            this.Name = "PagerContainerPanel";
            this.Size = new System.Drawing.Size(983, 503);
            this.panelPager.ResumeLayout(false);
            this.panelPager.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentPageIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSplit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 页面操作面板。
        /// </summary>
        private Panel panelPager;

        /// <summary>
        /// 分割线。
        /// </summary>
        private PictureBox picSplit;

        /// <summary>
        /// 页码与总页数之间的分隔标签。
        /// </summary>
        private Label label1;

        /// <summary>
        /// 当前页面编号页码区。
        /// </summary>
        private NumericUpDown numCurrentPageIndex;

        /// <summary>
        /// 显示总的页数的标签控件。
        /// </summary>
        private Label lblTotalPageCount;

        /// <summary>
        /// “首页”的链接控件。
        /// </summary>
        private LinkLabel linklblFirst;

        /// <summary>
        /// “上一页”的链接控件。
        /// </summary>
        private LinkLabel linklblPrev;

        /// <summary>
        /// “下一页”的链接控件。
        /// </summary>
        private LinkLabel linklblNext;

        /// <summary>
        /// “尾页”的链接控件。
        /// </summary>
        private LinkLabel linklblLast;

        /// <summary>
        /// 修改单页容量的组合框控件。
        /// </summary>
        private ComboBox cmbCapacityPerPage;

        /// <summary>
        /// 用于填充控件的容器面板。
        /// </summary>
        private Panel panelContainer;
        /// <summary>
        /// Shows the hover hints that the designer code attaches to the pager controls.
        /// </summary>
        private ToolTip toolTip1;
    }
}
