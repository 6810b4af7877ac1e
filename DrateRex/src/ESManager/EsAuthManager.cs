/*
 * Performs the enterprise user login on a background thread and returns the server's reply through
 * a callback. EsUserLoginAsync creates a BackgroundWorker whose DoWork calls EsUserLogin.
 * EsUserLogin builds the shared request parameters and passes them, with the item, to
 * CallEsWebApi; the parameters are the app id, a millisecond timestamp, a signature over that
 * timestamp, platform "0", this library's version and a disk serial. An exception becomes a new
 * EsUserItem holding its message, and the completion step hands the reply on only when its runtime
 * type is exactly EsUserItem.
 */
using DrateRex.EnterpriseManager;
using ZalveraCloudEntity.Enterprise;
using syneTia;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Timers;

namespace DrateRex.ESManager
{
    public class EsAuthManager : BaseClient
    {
        #region EsUserLogin
        /// <summary>
        /// EsUserLogin
        /// </summary>
        /// <param name="userItem"></param>
        /// <returns></returns>
        private static EsUserItem EsUserLogin(EsUserItem userItem)
        {
            try
            {
                // Read once and reused for both the Timestamp field and the signature input,
                // because two separate reads could differ by a millisecond and the pair would no
                // longer match.
                string timeStamp = EsConfig.GetTimeStamp();
                return CallEsWebApi<EsUserItem>(userItem, EsConfig.EsAuthUserLoginApiUrl, new EsCommonParamModel
                {
                    Appid = EsConfig.Appid,
                    Timestamp = timeStamp,
                    Sign = EsConfig.GenerateSign("EsUserLogin", timeStamp),
                    PlatformId = "0",
                    ClientVersion = ApplicationManager.GetClientVersion(Assembly.GetExecutingAssembly()),
                    DiskSn = Machine.GetDiskVolumeSerialNumber("")
                });
            }
            catch (Exception ex)
            {
                return new EsUserItem(true, ex.Message);
            }

        }
        public delegate void EsUserLoginHandler(EsUserItem esUserItem);
        /// <summary>
        /// Returns at once. Each call gets its own worker, so overlapping logins run independently
        /// and their handlers may fire in either order. A null handler does not stop the request;
        /// it only discards the reply.
        /// </summary>
        public static void EsUserLoginAsync(EsUserItem esUserItem, EsUserLoginHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = EsUserLogin(esUserItem);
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
                                if (e.Result.GetType() != typeof(EsUserItem))
                                {
                                    return;
                                }
                                handler(e.Result as EsUserItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
