/*
 * Paints a horizontal capsule-shaped progress bar. A full-width rounded background is drawn first
 * in ProgressBackColor, then a shorter rounded bar in ProgressForeColor whose length is Value's
 * share of Maximum. Setting Value triggers an immediate Refresh, while Maximum and colour changes
 * show only on the next paint. Double buffering keeps the repaint from flickering.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace dalreRen.iPanel
{
    public class ColorProgressPanel : Panel
    {
        #region 变量定义

        #region 设置进度条的值

        private int _value;

        public int Value
        {
            get { return _value; }
            set
            {
                // Only the upper bound is clamped. A zero or negative value is stored as given and
                // leaves just the background painted.
                _value = Math.Min(value, _maximum);
                Refresh();
            }
        }

        #endregion

        #region 设置进度条的最大值

        private int _maximum;

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        #endregion

        #region 背景色

        private Color _progressBackColor;

        public Color ProgressBackColor
        {
            get { return _progressBackColor; }
            set { _progressBackColor = value; }
        }

        #endregion

        #region 前景色

        private Color _progressForeColor;

        public Color ProgressForeColor
        {
            get {  return _progressForeColor; }
            set { _progressForeColor = value; }
        }

        #endregion

        private IContainer components;

        #endregion

        #region 构造函数

        public ColorProgressPanel()
        {
            _value = 50;
            _maximum = 100;
            _progressBackColor = Color.White;
            _progressForeColor = Color.Green;
            InitializeComponent();
            InitContent();
        }

        private void InitContent()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #endregion

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            int width = ClientSize.Width - 1;
            int height = ClientSize.Height - 1;

            //绘制进度条背景
            GraphicsPath backPath = new GraphicsPath();

            // Each end cap is a half circle whose diameter is the height. The left cap sweeps 180
            // degrees from the bottom (90) through the left side to the top, and the line then
            // runs along the top edge between the two cap centres.
            backPath.AddArc(0, 0, height, height, 90, 180);
            backPath.AddLine(height / 2, 0, width - height / 2, 0);
            // The right cap starts at the top (-90) and sweeps down to the bottom. The line back
            // along the bottom edge, closed by FillPath, completes the capsule.
            backPath.AddArc(width - height, 0, height, height, -90, 180);
            backPath.AddLine(width - height / 2, height, height / 2, height);

            using (var brush = new SolidBrush(ProgressBackColor)) { g.FillPath(brush, backPath); }
            backPath.Dispose();

            //如果进度值非法，不绘制优劣
            if (_value <= 0 || _value > _maximum) return;

            //绘制前景色
            int progressWidth = (int)(width * ((double)Value / Maximum));
            // progressWidth is truncated: with width 199, Value 30 and Maximum 100 it is 59. The
            // foreground reuses the background's geometry with progressWidth as its right edge.
            GraphicsPath forePath = new GraphicsPath();
            forePath.AddArc(0, 0, height, height, 90, 180);
            forePath.AddLine(height / 2, 0, progressWidth - height / 2, 0);
            forePath.AddArc(progressWidth - height, 0, height, height, -90, 180);
            forePath.AddLine(progressWidth - height / 2, height, height / 2, height);

            using (var brush = new SolidBrush(ProgressForeColor)) { g.FillPath(brush, forePath); }
            forePath.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
