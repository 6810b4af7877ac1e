/*
 * Wraps two enterprise message calls: fetching a message list and adding a message log entry. Each
 * is a private synchronous request plus a public method that runs it on a BackgroundWorker and
 * reports back through a typed delegate. Both requests build their parameters the same way from
 * EsConfig: one timestamp read, a signature from a method-name string and that timestamp, platform
 * "0", this library's assembly version and a disk serial. The two pairs keep no state between
 * calls and can run at the same time.
 */
using ZalveraCloudEntity.Enterprise;
using syneTia;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Timers;

namespace DrateRex.EnterpriseManager
{
    public class EMessageManager : BaseClient
    {
        #region EsMessageList
        /// <summary>
        /// EsMessageList
        /// </summary>
        /// <param name="esMessageItem"></param>
        /// <returns></returns>
        private static EsMessageList EsMessageList(EsMessageItem esMessageItem)
        {
            try
            {
                // Read once so that the Timestamp field and the signature are computed from
                // identical text.
                string timeStamp = EsConfig.GetTimeStamp();
                return CallEsWebApi<EsMessageList>(esMessageItem, EsConfig.EsMessageListApiUrl, new EsCommonParamModel
                {
                    Appid = EsConfig.Appid,
                    Timestamp = timeStamp,
                    Sign = EsConfig.GenerateSign("EsMessageList", timeStamp),
                    PlatformId = "0",
                    ClientVersion = ApplicationManager.GetClientVersion(Assembly.GetExecutingAssembly()),
                    DiskSn = Machine.GetDiskVolumeSerialNumber("")
                });
            }
            catch (Exception ex)
            {
                // Any exception from building the parameters or from the call itself ends here.
                // The caller receives an EsMessageList built from true and the exception text
                // instead of an exception.
                return new EsMessageList(true, ex.Message);
            }

        }
        public delegate void EsMessageListHandler(EsMessageList esMessageList);
        /// <summary>
        /// The request starts only when RunWorkerAsync runs at the end, and this method returns
        /// before any reply arrives.
        /// </summary>
        public static void EsMessageListAsync(EsMessageItem esMessageItem, EsMessageListHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = EsMessageList(esMessageItem);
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
                                // This is an exact type comparison, not an "is" test, so a result
                                // whose type is a subclass of EsMessageList would be dropped
                                // without calling the handler.
                                if (e.Result.GetType() != typeof(EsMessageList))
                                {
                                    return;
                                }
                                handler(e.Result as EsMessageList);
                            });
            bw.RunWorkerAsync();
        }
        #endregion

        #region EsAddEsMessageLog
        /// <summary>
        /// EsAddEsMessageLog
        /// </summary>
        /// <param name="esMessageLogItem"></param>
        /// <returns></returns>
        private static EsMessageLogItem EsAddEsMessageLog(EsMessageLogItem esMessageLogItem)
        {
            try
            {
                string timeStamp = EsConfig.GetTimeStamp();
                // The signature is computed over the literal AddEsMessageLog, not over this
                // method's name, so renaming the method leaves the signed name unchanged.
                return CallEsWebApi<EsMessageLogItem>(esMessageLogItem, EsConfig.EsAddEsMessageLogApiUrl, new EsCommonParamModel
                {
                    Appid = EsConfig.Appid,
                    Timestamp = timeStamp,
                    Sign = EsConfig.GenerateSign("AddEsMessageLog", timeStamp),
                    PlatformId = "0",
                    ClientVersion = ApplicationManager.GetClientVersion(Assembly.GetExecutingAssembly()),
                    DiskSn = Machine.GetDiskVolumeSerialNumber("")
                });
            }
            catch (Exception ex)
            {
                // Failures take the same shape as in the list call: a new EsMessageLogItem built
                // from true and the message.
                return new EsMessageLogItem(true, ex.Message);
            }

        }
        public delegate void EsMessageLogItemHandler(EsMessageLogItem esMessageLogItem);
        /// <summary>
        /// When handler is null this fires and forgets: the log entry is still sent, and only the
        /// reply is discarded.
        /// </summary>
        public static void EsAddEsMessageLogAsync(EsMessageLogItem esMessageLogItem, EsMessageLogItemHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = EsAddEsMessageLog(esMessageLogItem);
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
                                if (e.Result.GetType() != typeof(EsMessageLogItem))
                                {
                                    return;
                                }
                                // Reached only after the null and exact-type checks above, so the
                                // cast cannot yield null here.
                                handler(e.Result as EsMessageLogItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
