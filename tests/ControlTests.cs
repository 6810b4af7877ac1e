/*
 * Drives the dalreRen Windows Forms controls through real input. Each test adds a control to an
 * 800 by 600 form at the screen's top left and shows it. It then clicks or types with xdotool and
 * checks events, selection, layout or painted pixels. PumpUntil runs the message loop between
 * steps, so input and resizes are handled before an assertion. xUnit makes a new instance for each
 * test, and so a new form, which Dispose releases afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using dalreRen.iComboBox;
using dalreRen.iContextMenuStrip;
using dalreRen.iPanel;
using Xunit;

// The controls take real mouse clicks on one shared display, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The Windows Forms controls of dalreRen, on a form under Xvfb, clicked and typed into with
    // xdotool.
    public class ControlTests : IDisposable
    {
        /// <summary>
        /// The fixed place keeps every click target on screen. The 800 by 600 client size is the
        /// one the centring test computes with.
        /// </summary>
        private readonly Form _form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(800, 600) };

        public void Dispose()
        {
            _form.Dispose();
        }

        // Pumps the form's messages until done, or the time is up.
        internal static void PumpUntil(Func<bool> done, int milliseconds = 5000)
        {
            // done is checked before each 10 ms step, so the 5000 ms default allows at most 500
            // steps. A timeout does not fail here; the assertion that follows reports it.
            for (var waited = 0; !done() && waited < milliseconds; waited += 10)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One last pump handles messages from the final step, even when done was true from the
            // start.
            Application.DoEvents();
        }

        private static void Xdotool(string arguments)
        {
            // WaitForExit ensures xdotool has sent the input before the test goes on; the form
            // still has to pump to process it.
            Process.Start("xdotool", arguments).WaitForExit();
        }

        private static void ClickAt(Control control, Point point)
        {
            // xdotool moves the pointer in screen pixels, so the control-relative point is
            // converted first.
            var screen = control.PointToScreen(point);
            Xdotool("mousemove " + screen.X + " " + screen.Y + " click 1");
            // Mono takes a second click within its double-click time as a double click, which
            // raises no Click, so each click waits that time out.
            PumpUntil(() => false, 600);
        }

        private static void Click(Control control)
        {
            // Integer halves give the centre: a 200 by 25 control is clicked at (100, 12).
            ClickAt(control, new Point(control.Width / 2, control.Height / 2));
        }

        private T Show<T>(T control) where T : Control
        {
            _form.Controls.Add(control);
            _form.Show();
            // PointToScreen and the clicks need a created, visible control, so Show waits for both
            // before returning.
            PumpUntil(() => control.IsHandleCreated && control.Visible);
            return control;
        }

        private static Bitmap Paint(Control control)
        {
            // A fixed 201 by 101 size gives the pixel checks known coordinates. DrawToBitmap
            // paints the control without showing it, so these checks need no form.
            control.Size = new Size(201, 101);
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        [Fact]
        public void DropdownComboBoxOpensItsListBelowAndTakesAPick()
        {
            var combo = Show(new DropdownComboBox { Location = new Point(10, 10), DropItems = new List<string> { "宋体", "黑体", "楷体" } });
            var picks = new List<int>();
            combo.DropdownChangedEvent += (sender, index) => picks.Add(index);

            Click(combo);
            // Height + 10 + 30 + 15 skips a 10 pixel gap and the first 30 pixel row, landing
            // midway in the second item, index 1.
            ClickAt(combo, new Point(50, combo.ClientSize.Height + 10 + 30 + 15));
            Assert.Equal(new[] { 1 }, picks);
            Assert.Equal("黑体", combo.SelectedText);

            // Picking the item that is already selected raises no event, so picks stays { 1 }.
            Click(combo);
            ClickAt(combo, new Point(50, combo.ClientSize.Height + 10 + 30 + 15));
            Assert.Equal(new[] { 1 }, picks);
            // An index beyond the three items is accepted, and SelectedText then gives an empty
            // string rather than an exception.
            combo.SelectedIndex = 7;
            Assert.Equal("", combo.SelectedText);
        }

        [Fact]
        public void PoppedContainerRaisesTheTagAndClosesOnClick()
        {
            var menu = new PoppedContainer.MenuList
            {
                new PoppedContainer.MenuItem { Text = "a", Tag = "first" },
                new PoppedContainer.MenuItem { Text = "b", Tag = "second", Checked = true }
            };
            var container = new PoppedContainer(menu) { Width = 120 };
            // The height is two 30 pixel rows plus 10 above and 10 below: 80.
            Assert.Equal(30 * 2 + 10 + 10, container.Height);
            // The checked item, the second, is drawn in this red.
            Assert.Equal(Color.FromArgb(243, 86, 67), container.Controls[1].ForeColor);
            var tags = new List<object>();
            container.MenuClickEvent += (sender, tag) => tags.Add(tag);
            var poper = new PoperContainer(container);
            // Show needs a control, so an empty panel is added only to get the form on screen for
            // the drop-down.
            Show(new Panel { Location = new Point(100, 100) });
            poper.Show(_form, new Point(100, 100), ToolStripDropDownDirection.BelowRight);
            PumpUntil(() => poper.Visible);

            // (130, 155) lies 30 pixels into the menu and midway in its second row, so tag
            // "second" is raised. The click disposes the container, and PoperContainer's Disposed
            // handler then closes the drop-down.
            ClickAt(_form, new Point(130, 100 + 10 + 30 + 15));
            Assert.Equal(new object[] { "second" }, tags);
            Assert.True(container.IsDisposed);
            Assert.False(poper.Visible);

            // With CloseOnClick false, a click still raises the tag but leaves the container
            // alive. PerformClick needs no screen.
            var open = new PoppedContainer(menu) { CloseOnClick = false };
            open.MenuClickEvent += (sender, tag) => tags.Add(tag);
            ((Button)open.Controls[0]).PerformClick();
            Assert.Equal(new object[] { "second", "first" }, tags);
            Assert.False(open.IsDisposed);
        }

        [Fact]
        public void EncodingComboBoxListsTheEncodingsOnceEnabled()
        {
            var combo = Show(new EncodingComboBox());
            Assert.Empty(combo.Items);
            // Before EncodingEnabled is set, SelectedEncoding falls back to Encoding.Default.
            Assert.Equal(Encoding.Default, combo.SelectedEncoding);

            combo.EncodingEnabled = true;
            Assert.Equal(new object[] { "Unicode big-endian", "ANSI", "UTF-8" }, combo.Items.Cast<object>());
            Assert.Equal(Encoding.UTF8, combo.SelectedEncoding);

            combo.SelectedIndex = 0;
            Assert.Equal(Encoding.BigEndianUnicode, combo.SelectedEncoding);
            // The click opens the list, and Down then Return moves from index 0 to 1, "ANSI",
            // which maps to Encoding.Default.
            Click(combo);
            Xdotool("key Down Return");
            PumpUntil(() => combo.SelectedIndex == 1);
            // Selecting adds nothing; the list still has its three items.
            Assert.Equal(3, combo.Items.Count);
            Assert.Equal("ANSI", combo.Text);
            Assert.Equal(Encoding.Default, combo.SelectedEncoding);
        }

        [Fact]
        public void ProgressPanelsPaintTheValuesShare()
        {
            // Value 50 of Maximum 200 is a quarter. Red is expected only above and right of the
            // centre at (125, 30), so the arc starts at the top and runs clockwise.
            var circle = new CircleProgressPanel { ProgressForeColor = Color.Red, BackColor = Color.Blue, Maximum = 200, Value = 50 };
            var quarter = Paint(circle);
            Assert.Equal(Color.Red.ToArgb(), quarter.GetPixel(125, 30).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), quarter.GetPixel(75, 30).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), quarter.GetPixel(125, 70).ToArgb());
            // A value above Maximum is clamped: 250 reads back as 200.
            circle.Value = 250;
            Assert.Equal(200, circle.Value);

            // At Value 30 the fill is expected at x 40 and the back colour at x 100, so the bar
            // fills from the left edge.
            var bar = new ColorProgressPanel { ProgressForeColor = Color.Red, ProgressBackColor = Color.White, BackColor = Color.Blue, Value = 30 };
            var thirty = Paint(bar);
            Assert.Equal(Color.Red.ToArgb(), thirty.GetPixel(40, 50).ToArgb());
            Assert.Equal(Color.White.ToArgb(), thirty.GetPixel(100, 50).ToArgb());
            // At zero nothing is filled, so x 40 shows ProgressBackColor.
            bar.Value = 0;
            Assert.Equal(Color.White.ToArgb(), Paint(bar).GetPixel(40, 50).ToArgb());
        }

        [Fact]
        public void ProgressBarPanelPlacesItsPictureAndStaysCentred()
        {
            var panel = Show(new ProgressBarPanel());
            // With the default start position the panel is centred in the client area and is
            // centred again after the form is resized.
            Assert.Equal(new Point((800 - panel.Width) / 2, (600 - panel.Height) / 2), panel.Location);
            _form.ClientSize = new Size(600, 400);
            PumpUntil(() => panel.Left == (600 - panel.Width) / 2);
            Assert.Equal(new Point((600 - panel.Width) / 2, (400 - panel.Height) / 2), panel.Location);

            var tip = panel.Controls["lblTip"];
            var picture = panel.Controls["picProgress"];
            panel.ProgressTip = "正在安装字体，请稍候，这需要一点时间...";
            // Setting the tip text lays the picture 6 pixels right of the tip's right edge.
            Assert.Equal(tip.Right + 6, picture.Left);
            panel.ProgressPicture = new Bitmap(16, 40);
            // By default the picture's top meets the tip's top. Center puts its middle on the
            // tip's middle, (top + bottom - 40) / 2 for a 40 pixel bitmap. Bottom puts its bottom
            // on the tip's bottom.
            Assert.Equal(tip.Top, picture.Top);
            panel.ProgressTipImageAlignStyle = ProgressBarPanelTipImageAlignStyle.Center;
            Assert.Equal((tip.Top + tip.Bottom - 40) / 2, picture.Top);
            panel.ProgressTipImageAlignStyle = ProgressBarPanelTipImageAlignStyle.Bottom;
            Assert.Equal(tip.Bottom - 40, picture.Top);
            // Moving the tip moves the picture with it, keeping the 6 pixel gap and the Bottom
            // alignment chosen last.
            panel.ProgressTipLocation = new Point(5, 50);
            Assert.Equal(new Point(tip.Right + 6, tip.Bottom - 40), picture.Location);

            // A Manual start position stops the re-centring, so after a resize the panel stays at
            // (1, 2).
            panel.ProgressBarPanelStartPosition = ProgressBarPanelStartPosition.Manual;
            panel.Location = new Point(1, 2);
            _form.ClientSize = new Size(700, 500);
            PumpUntil(() => _form.ClientSize.Width == 700);
            Assert.Equal(new Point(1, 2), panel.Location);
        }

        [Fact]
        public void PagerContainerPanelPagesTheControls()
        {
            // Seven labels at two a page give four pages, the last holding one label.
            var pager = Show(new PagerContainerPanel { Dock = DockStyle.Fill, CapacityPerPage = 2, CapacityPerPageList = new List<int> { 2, 5 } });
            var labels = Enumerable.Range(0, 7).Select(i => (Control)new Label { Text = "label " + i, Height = 20 }).ToList();
            pager.AddRange(labels);
            // The labels are moved into an inner container whose children are only the current
            // page; shown reads that page.
            var container = labels[0].Parent;
            var pagerStrip = pager.Controls["panelPager"];
            Func<string[]> shown = () => container.Controls.Cast<Control>().Select(c => c.Text).ToArray();
            Assert.Equal(4, pager.TotalPageCount);
            Assert.Equal(new[] { "label 0", "label 1" }, shown());
            // Labels stack by height within a page, so the second one sits at top 20.
            Assert.Equal(20, labels[1].Top);

            Click(pagerStrip.Controls["linklblNext"]);
            Assert.Equal(new[] { "label 2", "label 3" }, shown());
            Click(pagerStrip.Controls["linklblLast"]);
            Assert.Equal(new[] { "label 6" }, shown());
            // Next on the last page changes nothing. The index stays 3, so CurrentPageIndex counts
            // from zero while the number box shows 1 for the first page.
            Click(pagerStrip.Controls["linklblNext"]);
            Assert.Equal(3, pager.CurrentPageIndex);
            Click(pagerStrip.Controls["linklblPrev"]);
            Assert.Equal(new[] { "label 4", "label 5" }, shown());
            Click(pagerStrip.Controls["linklblFirst"]);
            Assert.Equal(new[] { "label 0", "label 1" }, shown());
            Assert.Equal(1m, ((NumericUpDown)pagerStrip.Controls["numCurrentPageIndex"]).Value);

            Click(pagerStrip.Controls["numCurrentPageIndex"]);
            // Typing 3 into the box opens the third page, index 2, which holds labels 4 and 5.
            Xdotool("key ctrl+a 3 Return");
            PumpUntil(() => pager.CurrentPageIndex == 2);
            Assert.Equal(new[] { "label 4", "label 5" }, shown());

            // At five a page, seven labels make two pages. The pager then shows the last page,
            // labels 5 and 6.
            pager.CapacityPerPage = 5;
            Assert.Equal(2, pager.TotalPageCount);
            Assert.Equal(new[] { "label 5", "label 6" }, shown());

            // An empty list replaces the content: no pages, index -1, and nothing shown.
            pager.AddRange(new List<Control>());
            Assert.Equal(new[] { 0, -1 }, new[] { pager.TotalPageCount, pager.CurrentPageIndex });
            Assert.Empty(shown());
        }
    }
}
