/*
 * Reads the client's version from an assembly, and the serial number of a disk volume, which the
 * web service calls send along.
 */
using System;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace syneTia
{
    public static class ApplicationManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetClientVersion(Assembly assembly)
        {
            return assembly.GetName().Version.ToString();
        }
    }

    public static class Machine
    {
        /// <summary>
        /// An empty drive means the system drive. Where the system gives no serial number, the
        /// failure is logged and "" is returned, so the call that sends it still runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDiskVolumeSerialNumber(string drive)
        {
            try
            {
                if (string.IsNullOrEmpty(drive))
                {
                    drive = Path.GetPathRoot(Environment.SystemDirectory).TrimEnd('\\', ':');
                }
                using (var disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + drive + ":\""))
                {
                    disk.Get();
                    return disk["VolumeSerialNumber"].ToString();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return "";
            }
        }
    }
}
