/*
 * Adds or changes entries in the appSettings section of the executable's own configuration file.
 * Each write opens the file, edits the settings collection and saves only the modified parts. It
 * then refreshes the cached section so that later ConfigurationManager.AppSettings reads see the
 * new values.
 */
using System.Configuration;
using System.Linq;
using System.Runtime.CompilerServices;
namespace syneTia
{
    public class ConfigurationManagerReaderWriter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertAppSetting(string key, string value)
        {
            // The check uses the cached settings; if the key already exists, nothing is written
            // and false is returned.
            if(ConfigurationManager.AppSettings[key] == null)
            {
                // 引用整个Config文件
                Configuration app = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // 更新
                app.AppSettings.Settings.Add(key, value);
                // 保存到文件
                app.Save(ConfigurationSaveMode.Modified);
                // 刷新读取最新
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateAppSetting(string key, string value)
        {
            try
            {
                // 引用整个Config文件
                Configuration app = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Removing first matters because Add on an existing key joins the new value to the
                // old one with a comma instead of replacing it.
                if (app.AppSettings.Settings.AllKeys.Contains(key))
                {
                    // 先移除，再更新
                    app.AppSettings.Settings.Remove(key);
                }
                // 更新
                app.AppSettings.Settings.Add(key, value);
                // 保存到文件
                app.Save(ConfigurationSaveMode.Modified);
                // 刷新读取最新
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch (System.Exception e)
            {
                // The exception is rewrapped with the same message, and the original is kept as
                // the inner exception; this method never returns false.
                throw new System.Exception(e.Message, e);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateAppSettings(string[] keys,string[] values)
        {
            // Mismatched arrays return false without touching the file; a null array throws here
            // instead.
            if (keys.Length != values.Length)
            {
                return false;
            }
            try
            {
                // 引用整个Config文件
                Configuration app = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // All pairs go into a single save. A repeated key keeps its last value: keys
                // {"a","a"} with values {"1","2"} leave a=2.
                for (int i = 0; i < keys.Length; i++)
                {
                    if (app.AppSettings.Settings.AllKeys.Contains(keys[i]))
                    {
                        // 先移除，再更新
                        app.AppSettings.Settings.Remove(keys[i]);
                    }
                    // 更新
                    app.AppSettings.Settings.Add(keys[i], values[i]);
                }
                // 保存到文件
                app.Save(ConfigurationSaveMode.Modified);
                // 刷新读取最新
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message, e);
            }
        }
    }
}
