using System;
using System.Windows.Forms;

namespace syneTia
{
    /// <summary>
    /// Writes the per-user FEATURE_BROWSER_EMULATION value for a process so its WebBrowser control
    /// renders in the newest installed IE mode.
    /// </summary>
    public class BrowserVersionManager
    {
        // https://msdn.microsoft.com/en-us/library/ee330730.aspx#browser_emulation
        /// <param name="processName">process name i.e. "iApp17.exe" </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void FixBrowserVersionForWebBrowserControl(string processName)
        {
            int ieVersion;
            int IeMajorVersion;
            //Get IE Version
            using (WebBrowser webkitBrowser = new WebBrowser())
            {
                // The control's Version reports the installed IE engine; it is disposed right
                // after reading.
                ieVersion = webkitBrowser.Version.Major;
            }
            //Create appropriate value to set registry key
            if (ieVersion >= 11)
                IeMajorVersion = 11001;
            else if (ieVersion == 10)
                IeMajorVersion = 10001;
            else if (ieVersion == 9)
                IeMajorVersion = 9999;
            else if (ieVersion == 8)
                IeMajorVersion = 8888;
            else IeMajorVersion = 7000;

            // Opens an existing key only; if it is absent, OpenSubKey returns null and nothing is
            // written.
            using (Microsoft.Win32.RegistryKey key =
                Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", true))
            {
                if (key != null)
                {
                    // Stored as a DWORD named after the process, e.g. IE 11 gives 11001.
                    key.SetValue(processName + "", IeMajorVersion, Microsoft.Win32.RegistryValueKind.DWord);
                    key.Close();
                }
            }
        }
    }
}
