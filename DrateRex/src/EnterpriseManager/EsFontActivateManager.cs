/*
 * Adds and removes font activations on the enterprise server, each through a synchronous request
 * method and a BackgroundWorker wrapper that hands the reply to a delegate. Both requests take and
 * return EsFontActivateItem. They differ only in the endpoint URL and in the signed method name,
 * AddEsFontActivate or RemoveEsFontActivate. The operations share no state, so an add and a remove
 * issued together run in parallel, and their callbacks arrive in whatever order the requests
 * finish.
 */
using ZalveraCloudEntity.Enterprise;
using syneTia;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Timers;

namespace DrateRex.EnterpriseManager
{
    public class EsFontActivateManager : BaseClient
    {
        #region EsAddEsFontActivate
        /// <summary>
        /// EsAddEsFontActivate
        /// </summary>
        /// <param name="esFontActivateItem"></param>
        /// <returns></returns>
        private static EsFontActivateItem EsAddEsFontActivate(EsFontActivateItem esFontActivateItem)
        {
            try
            {
                string timeStamp = EsConfig.GetTimeStamp();
                // The timestamp read just above feeds both the Timestamp field and GenerateSign,
                // which keeps the two consistent.
                return CallEsWebApi<EsFontActivateItem>(esFontActivateItem, EsConfig.EsAddEsFontActivateApiUrl, new EsCommonParamModel
                {
                    Appid = EsConfig.Appid,
                    Timestamp = timeStamp,
                    Sign = EsConfig.GenerateSign("AddEsFontActivate", timeStamp),
                    PlatformId = "0",
                    ClientVersion = ApplicationManager.GetClientVersion(Assembly.GetExecutingAssembly()),
                    DiskSn = Machine.GetDiskVolumeSerialNumber("")
                });
            }
            catch (Exception ex)
            {
                // Errors are returned as data, not thrown: the new item is built from true and the
                // exception message.
                return new EsFontActivateItem(true, ex.Message);
            }

        }
        public delegate void EsAddEsFontActivateHandler(EsFontActivateItem esFontActivateItem);
        /// <summary>
        /// Each call creates a separate worker. Nothing queues or cancels earlier calls, so
        /// repeated calls send repeated requests.
        /// </summary>
        public static void EsAddEsFontActivateAsync(EsFontActivateItem esFontActivateItem, EsAddEsFontActivateHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = EsAddEsFontActivate(esFontActivateItem);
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
                                // The GetType equality rejects subclasses as well as unrelated
                                // types, and in either case the handler is simply not called.
                                if (e.Result.GetType() != typeof(EsFontActivateItem))
                                {
                                    return;
                                }
                                handler(e.Result as EsFontActivateItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion

        #region EsRemoveFontActivate
        /// <summary>
        /// EsRemoveFontActivate
        /// </summary>
        /// <param name="esFontActivateItem"></param>
        /// <returns></returns>
        private static EsFontActivateItem EsRemoveFontActivate(EsFontActivateItem esFontActivateItem)
        {
            try
            {
                string timeStamp = EsConfig.GetTimeStamp();
                // Uses the remove URL and the signed name RemoveEsFontActivate, while the payload
                // type is the same as for adding.
                return CallEsWebApi<EsFontActivateItem>(esFontActivateItem, EsConfig.EsRemoveEsFontActivateApiUrl, new EsCommonParamModel
                {
                    Appid = EsConfig.Appid,
                    Timestamp = timeStamp,
                    Sign = EsConfig.GenerateSign("RemoveEsFontActivate", timeStamp),
                    PlatformId = "0",
                    ClientVersion = ApplicationManager.GetClientVersion(Assembly.GetExecutingAssembly()),
                    DiskSn = Machine.GetDiskVolumeSerialNumber("")
                });
            }
            catch (Exception ex)
            {
                // A failure while removing reaches the handler in the same form as a failure while
                // adding; only the message text differs.
                return new EsFontActivateItem(true, ex.Message);
            }

        }
        public delegate void EsRemoveFontActivateHandler(EsFontActivateItem esFontActivateItem);
        /// <summary>
        /// Returns as soon as the worker is started, and the handler runs later from
        /// RunWorkerCompleted.
        /// </summary>
        public static void EsRemoveFontActivateAsync(EsFontActivateItem esFontActivateItem, EsRemoveFontActivateHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = EsRemoveFontActivate(esFontActivateItem);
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
                                if (e.Result.GetType() != typeof(EsFontActivateItem))
                                {
                                    return;
                                }
                                // The as-cast cannot produce null here because the exact type was
                                // checked just above.
                                handler(e.Result as EsFontActivateItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
