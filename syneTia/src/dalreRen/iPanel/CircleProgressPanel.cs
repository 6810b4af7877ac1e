/*
 * Paints a filled pie slice whose sweep grows with Value's share of Maximum, starting at the top
 * of the circle and turning clockwise. Setting Value calls Refresh, which repaints at once through
 * OnPaint. Maximum and the colours take effect only on the next paint. Both double-buffering
 * settings are turned on so the repaint does not flicker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace dalreRen.iPanel
{
    public class CircleProgressPanel : Panel
    {
        #region 变量定义

        #region 设置进度条的值

        private int _value;

        public int Value
        {
            get { return _value; }
            set
            {
                // Only the upper bound is clamped: with Maximum 100, setting 150 stores 100. A
                // zero or negative value is stored as given, and OnPaint then draws nothing.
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
            get { return _progressForeColor; }
            set { _progressForeColor = value; }
        }

        #endregion

        private IContainer components;

        #endregion

        #region 构造函数

        public CircleProgressPanel()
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

            // One pixel is taken off each dimension so the ellipse's right and bottom edges fall
            // inside the client area.
            int width = ClientSize.Width - 1;
            int height = ClientSize.Height - 1;

            //如果进度值非法，不绘制优劣
            if (_value <= 0 || _value > _maximum) return;

            //计算划过的角度
            int angle = (int)(360*((double)Value/Maximum));
            // A start angle of -90 puts the slice at twelve o'clock. The sweep is truncated to
            // whole degrees, so Value 50 of Maximum 100 gives 180, while Value 1 of 400 gives 0.9,
            // which becomes 0 and draws no visible slice.
            using (var brush = new SolidBrush(ProgressForeColor)) { g.FillPie(brush, 0, 0, width, height, -90, angle); }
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
