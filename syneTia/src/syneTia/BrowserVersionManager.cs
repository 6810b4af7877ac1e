/*
 * Chooses an emulation value from the major version of the installed web browser control and
 * writes it, under the per-user feature-control registry key, as a DWORD named after the given
 * process plus ".exe". The embedded control in that process then runs in the matching mode. Any
 * failure is printed and swallowed.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace syneTia
{
    /// <summary>
    ///     WebBrowser控件浏览器版本的管理
    /// </summary>
    public class BrowserVersionManager
    {
        #region 公有方法

        /// <summary>
        ///     修复WebBrowser控件浏览器版本
        /// </summary>
        public static void FixBrowserVersionForWebBrowserControl(string processName)
        {
            try
            {
                int version;

                // The control is created only to read its version and is disposed immediately.
                using (var webBrowser = new WebBrowser())
                {
                    version = webBrowser.Version.Major;
                }

                int value;

                // The mapping: a major version of 11 or higher gives 11001, 9 gives 9999, and 7
                // or below gives 7000.
                if (version >= 11)
                {
                    value = 11001;
                }
                else if (version == 10)
                {
                    value = 10001;
                }
                else if (version == 9)
                {
                    value = 9999;
                }
                else if (version == 8)
                {
                    value = 8888;
                }
                else
                {
                    value = 7000;
                }

                // The key is opened for writing; if it does not exist, nothing is created or
                // written.
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", true))
                {
                    if (key != null)
                    {
                        // processName is passed without its extension, so "Tool" becomes the value
                        // name "Tool.exe".
                        key.SetValue(processName + ".exe", value, RegistryValueKind.DWord);
                        key.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        #endregion
    }
}
