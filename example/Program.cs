/*
 * An example caller of the library: a form with the dalreRen controls, and one DrateRex call pair
 * (register a user, then log in with it) whose replies it shows. ServerUrl in App.config points
 * the calls at the stand-in server in stubs/.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dalreRen.iComboBox;
using dalreRen.iPanel;
using DrateRex;
using DrateRex.ESManager;
using ZalveraCloudEntity;
using ZalveraCloudEntity.Enterprise;

namespace Example
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs its UI thread in a single-threaded apartment, so Main carries this
        /// attribute.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new ExampleForm());
        }
    }

    internal class ExampleForm : Form
    {
        public ExampleForm()
        {
            Text = "DrateRex and syneTia";
            ClientSize = new Size(740, 420);

            // DropdownChangedEvent passes the picked index, but the handler reads SelectedText.
            // The tests show SelectedText is the item's text, or empty for an index outside the
            // list.
            var fonts = new DropdownComboBox { Location = new Point(10, 10), Size = new Size(200, 25), BackColor = Color.White, DropItems = new List<string> { "Song", "Hei", "Kai" } };
            var picked = new Label { Location = new Point(230, 14), AutoSize = true, Text = "No font picked" };
            fonts.DropdownChangedEvent += (sender, index) => picked.Text = "Picked: " + fonts.SelectedText;

            // The encoding list stays empty until EncodingEnabled is true; setting it fills the
            // list and selects UTF-8, as the tests check.
            var encoding = new EncodingComboBox { Location = new Point(10, 50), Width = 200, EncodingEnabled = true };
            var circle = new CircleProgressPanel { Location = new Point(10, 90), Size = new Size(60, 60), Value = 30 };
            var bar = new ColorProgressPanel { Location = new Point(90, 110), Size = new Size(200, 20), Value = 60, ProgressBackColor = Color.LightGray };

            // 23 rows at five a page give five pages, the last one holding three; the page-size
            // list lets the user switch between 5 and 10.
            var pager = new PagerContainerPanel { Location = new Point(10, 170), Size = new Size(380, 240), CapacityPerPage = 5, CapacityPerPageList = new List<int> { 5, 10 } };
            pager.AddRange(Enumerable.Range(1, 23).Select(i => (Control)new Label { Text = "Row " + i, Height = 30 }).ToList());

            var reply = new Label { Location = new Point(400, 90), Size = new Size(320, 120), Text = "Registering..." };
            Controls.AddRange(new Control[] { fonts, picked, encoding, circle, bar, pager, reply });

            Shown += (sender, e) =>
            {
                // The tick count gives a phone number not used before on each run, so the register
                // call is not refused for an existing user.
                var phone = DateTime.Now.Ticks.ToString();
                // Login starts only inside the register callback, so it runs after the user
                // exists. Both callbacks set the label directly, which Windows Forms allows only
                // on the thread that created the label.
                UserRegisterManager.RegisterPhoneUserAsync(new UserItem { Phone = phone, Password = "example" }, user =>
                {
                    // A failed call is told by the item's Exception flag: the label then shows
                    // ExceptionMessage, and otherwise the registered phone.
                    reply.Text = "Register: " + (user.Exception ? user.ExceptionMessage : "user " + user.Phone);
                    // The phone just registered is the login user name, with the same password.
                    EsAuthManager.EsUserLoginAsync(new EsUserItem { UserName = phone, Password = "example" }, login =>
                        reply.Text += "\nLogin: " + (login.Exception ? login.ExceptionMessage : "token " + login.Token));
                });
            };
        }
    }
}
