/*
 * Asks the enterprise server for the latest client version on a background thread and passes the
 * reply to a callback. The private method builds the common signed parameters and calls
 * CallEsWebApi, turning any exception into an EsClientVersionItem that carries the message. The
 * public method only schedules that work and filters the result.
 */
using ZalveraCloudEntity.Enterprise;
using syneTia;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Timers;

namespace DrateRex.EnterpriseManager
{
    public class EsClientVersionManager : BaseClient
    {
        #region EsGetLatestClientVersionItem
        /// <summary>
        /// EsGetLatestClientVersionItem
        /// </summary>
        /// <param name="esClientVersionItem"></param>
        /// <returns></returns>
        private static EsClientVersionItem EsGetLatestClientVersionItem(EsClientVersionItem esClientVersionItem)
        {
            try
            {
                string timeStamp = EsConfig.GetTimeStamp();
                // ClientVersion is read from Assembly.GetExecutingAssembly, the assembly
                // containing this class, so it reports this library's version even when another
                // executable hosts it. The signed method name is LatestClientVersion.
                return CallEsWebApi<EsClientVersionItem>(esClientVersionItem, EsConfig.EsLatestClientVersionApiUrl, new EsCommonParamModel
                {
                    Appid = EsConfig.Appid,
                    Timestamp = timeStamp,
                    Sign = EsConfig.GenerateSign("LatestClientVersion", timeStamp),
                    PlatformId = "0",
                    ClientVersion = ApplicationManager.GetClientVersion(Assembly.GetExecutingAssembly()),
                    DiskSn = Machine.GetDiskVolumeSerialNumber("")
                });
            }
            catch (Exception ex)
            {
                return new EsClientVersionItem(true, ex.Message);
            }

        }
        public delegate void EsGetLatestClientVersionItemHandler(EsClientVersionItem esClientVersionItem);
        public static void EsGetLatestClientVersionItemAsync(EsClientVersionItem esClientVersionItem, EsGetLatestClientVersionItemHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = EsGetLatestClientVersionItem(esClientVersionItem);
                            });
            bw.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
                            delegate (object sender, RunWorkerCompletedEventArgs e)
                            {
                                if (handler == null)
                                {
                                    return;
                                }
                                if (e.Result == null)
                                {
                                    return;
                                }
                                // Only an object whose runtime type is exactly EsClientVersionItem
                                // reaches the handler. A null handler, a null result or any other
                                // type ends the callback quietly.
                                if (e.Result.GetType() != typeof(EsClientVersionItem))
                                {
                                    return;
                                }
                                handler(e.Result as EsClientVersionItem);
                            });
            // Starts DoWork on a thread-pool thread. Completion is raised on the starting thread
            // when that thread has a synchronization context, as a UI thread does.
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
