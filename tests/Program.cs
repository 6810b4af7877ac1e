using Microsoft.Win32;
using syneTia;

namespace Tests
{
    // Runs BrowserVersionManager in a process of its own for BrowserEmulationIsWrittenUnderTheKey.
    // The key is made here, as the browser makes it on Windows: Mono keeps a key's values in the
    // process that opened it, so the test opens it only once this process has written it.
    public static class Program
    {
        public const string KeyName = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        public static void Main(string[] args)
        {
            Registry.CurrentUser.CreateSubKey(KeyName).Close();
            BrowserVersionManager.FixBrowserVersionForWebBrowserControl(args[0]);
        }
    }
}
