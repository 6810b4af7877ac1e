/*
 * Shows a tip label with a progress picture placed 6 pixels to its right, and can keep the whole
 * panel centred in its parent. Setting the tip text, location, picture, size mode or alignment
 * re-places the picture; ResetPicProgressLocation sets only its vertical position from the chosen
 * alignment. On Load the panel centres itself and subscribes to its parent's SizeChanged, so it
 * stays centred as the parent resizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dalreRen.iPanel
{
    #region - 进度提示区图片对齐方式 -
    ///<summary>
    ///进度提示区图片对齐方式。
    ///</summary>
    public enum ProgressBarPanelTipImageAlignStyle
    {
        /// <summary>
        /// Picture top aligned with the label top; as the first member, this is also the alignment
        /// field's default.
        /// </summary>
        Top,
        /// <summary>
        /// Picture bottom aligned with the label bottom.
        /// </summary>
        Bottom,
        /// <summary>
        /// Picture vertically centred on the label.
        /// </summary>
        Center
    }

    #endregion
    #region - 初始位置 -
    ///<summary>
    ///初始位置。
    ///</summary>
    public enum ProgressBarPanelStartPosition
    {
        /// <summary>
        /// The panel is centred in the parent's client area on load, on each parent resize, and
        /// whenever this value is set.
        /// </summary>
        CenterParent,
        /// <summary>
        /// The panel keeps whatever Location it was given.
        /// </summary>
        Manual
    }
    #endregion

    /// <summary>
    /// 进度条面板。
    /// </summary>
    public class ProgressBarPanel : UserControl
    {
        #region - 构造函数 -

        /// <summary>
        /// 创建一个新的<see cref="ProgressBarPanel"/>对象。
        /// </summary>
        public ProgressBarPanel()
        {
            InitializeComponent();

            this.Load += new EventHandler(ProgressBarPanel_Load);
        }

        #endregion

        #region - 成员字段 -

        /// <summary>
        /// 获取或设置进度提示信息。
        /// </summary>
        public string ProgressTip
        {
            get { return this.lblTip.Text; }
            set
            {
                this.lblTip.Text = value;
                // The label auto-sizes, so its Right reflects the new text width; the vertical
                // position is left unchanged.
                this.picProgress.Left = this.lblTip.Right + 6;
            }
        }

        /// <summary>
        /// 获取或设置进度提示信息的前景色。
        /// </summary>
        public Color ProgressTipColor
        {
            get { return this.lblTip.ForeColor; }
            set { this.lblTip.ForeColor = value; }
        }

        /// <summary>
        /// 获取或设置进度提示信息的定位。
        /// </summary>
        public Point ProgressTipLocation
        {
            get { return this.lblTip.Location; }
            set
            {
                this.lblTip.Location = value;
                this.picProgress.Left = this.lblTip.Right + 6;
                // Horizontal placement comes first, then vertical alignment against the moved
                // label.
                this.ResetPicProgressLocation();
            }
        }

        /// <summary>
        /// 获取或设置表示进度指示器的图片。
        /// </summary>
        public Image ProgressPicture
        {
            get { return this.picProgress.Image; }
            // With AutoSize the picture's height follows the image, so the vertical alignment is
            // recomputed.
            set { this.picProgress.Image = value; this.ResetPicProgressLocation(); }
        }

        /// <summary>
        /// 获取或设置进度指示器的图片大小模式。
        /// </summary>
        public PictureBoxSizeMode ProgressPictureSizeMode
        {
            get { return this.picProgress.SizeMode; }
            set { this.picProgress.SizeMode = value; this.ResetPicProgressLocation(); }
        }

        /// <summary>
        /// 获取或设置进度指示器和进度提示的水平对齐方式。
        /// </summary>
        public ProgressBarPanelTipImageAlignStyle ProgressTipImageAlignStyle
        {
            get { return this._tipImageAlignStyle; }
            set { this._tipImageAlignStyle = value; this.ResetPicProgressLocation(); }
        }

        /// <summary>
        /// 获取或设置在其中显示窗体的起始位置。
        /// 初始化后设置此值无效。
        /// </summary>
        public ProgressBarPanelStartPosition ProgressBarPanelStartPosition
        {
            get { return this._startPosition; }
            // Takes effect at once when a parent is present; Manual leaves the current Location.
            set { this._startPosition = value; this.ResetProgressBarPanelLocation(); }
        }

        #endregion

        #region - 事件 -
        /// <summary>
        /// 当控件初次显示时发生。
        /// </summary>
        /// <param name="sender">事件的源。（此参数没有被使用。）</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。）</param>
        private void ProgressBarPanel_Load(object sender, System.EventArgs e)
        {
            // The parent is known by Load, so the panel centres itself and starts following that
            // parent's size changes.
            this.ResetProgressBarPanelLocation();

            if (this.Parent != null) { this.Parent.SizeChanged += new System.EventHandler(this.Parent_SizeChanged); }
        }

        /// <summary>
        /// 在调整父容器的大小时发生。
        /// </summary>
        /// <param name="sender">事件的源。（此参数没有被使用。）</param>
        /// <param name="e">包含事件数据的 <see cref="EventArgs"/>。）</param>
        private void Parent_SizeChanged(object sender, System.EventArgs e)
        { this.ResetProgressBarPanelLocation(); }
        #endregion

        #region - 内部方法 -
        #region - 调整起始位置 -
        /// <summary>
        /// 调整进度提示图片的起始位置。
        /// </summary>
        private void ResetPicProgressLocation()
        {
            // Center example: a label with Top 30 and Bottom 42 and a picture 16 high gives (30 +
            // 42 - 16) / 2 = 28.
            if (this._tipImageAlignStyle == ProgressBarPanelTipImageAlignStyle.Top)
            { this.picProgress.Top = this.lblTip.Top; }
            else if (this._tipImageAlignStyle == ProgressBarPanelTipImageAlignStyle.Bottom)
            { this.picProgress.Top = this.lblTip.Bottom - this.picProgress.Height; }
            else if (this._tipImageAlignStyle == ProgressBarPanelTipImageAlignStyle.Center)
            { this.picProgress.Top = (this.lblTip.Top + this.lblTip.Bottom - this.picProgress.Height) / 2; }
        }

        /// <summary>
        /// 调整起始位置。
        /// </summary>
        private void ResetProgressBarPanelLocation()
        {
            if ((this._startPosition == ProgressBarPanelStartPosition.CenterParent) && this.Parent != null)
            {
                // Example: a parent client area of 800 by 600 and a panel of 334 by 72 gives (233,
                // 264); a parent smaller than the panel gives negative coordinates.
                this.Location = new Point((this.Parent.ClientRectangle.Width - this.Width) / 2, (this.Parent.ClientRectangle.Height - this.Height) / 2);
            }
        }
        #endregion
        #endregion

        #region - 私有字段 -

        /// <summary>
        /// 表示进度提示的图片对齐方式。
        /// </summary>
        private ProgressBarPanelTipImageAlignStyle _tipImageAlignStyle;

        /// <summary>
        /// 在其中显示窗体的起始位置。
        /// </summary>
        private ProgressBarPanelStartPosition _startPosition;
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
            this.lblTip = new System.Windows.Forms.Label();
            this.picProgress = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.ForeColor = System.Drawing.Color.Blue;
            this.lblTip.Location = new System.Drawing.Point(25, 30);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(125, 12);
            this.lblTip.TabIndex = 6;
            this.lblTip.Text = "正在下载中，请稍候...";
            // 
            // picProgress
            // 
            this.picProgress.Location = new System.Drawing.Point(156, 30);
            this.picProgress.Name = "picProgress";
            this.picProgress.Size = new System.Drawing.Size(100, 23);
            this.picProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picProgress.TabIndex = 7;
            this.picProgress.TabStop = false;
            // 
            // ProgressBarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picProgress);
            this.Controls.Add(this.lblTip);
            this.Name = "ProgressBarPanel";
            this.Size = new System.Drawing.Size(334, 72);
            ((System.ComponentModel.ISupportInitialize)(this.picProgress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// 进度提示标签。
        /// </summary>
        private Label lblTip;
        /// <summary>
        /// 进度指示器。
        /// </summary>
        private PictureBox picProgress;
    }
}
