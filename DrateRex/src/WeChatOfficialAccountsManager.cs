/*
 * Runs three QR-code sign-in requests on background threads. Each is a private synchronous call to
 * CallRestFulWebApi plus a public wrapper that reports the reply through a delegate. All three go
 * to WeChatConfig.ScanWeChatQrCodeApiUrl with WeChatConfig.RequestHeaderDict and the same fixed
 * app id and secret arguments, differing in payload type and in the operation name passed last.
 * SignInQrCode returns the scan item type it receives, while UserInfo and UserInfoTestAsync take a
 * scan-user item and return a UserItem. Exceptions are printed to the console and returned as
 * items carrying their message.
 */
using ZalveraCloudEntity;
using syneTia;
using System;
using System.ComponentModel;

namespace DrateRex
{
    public class WeChatOfficialAccountsManager:BaseClient
    {
        #region SignInQrCode 8-微信登录扫码
        /// <summary>
        /// SignInQrCode 8-微信登录扫码
        /// </summary>
        /// <param name="weChatScanItem"></param>
        /// <returns></returns>
        private static WeChatScanItem SignInQrCode(WeChatScanItem weChatScanItem)
        {
            try
            {
                // Payload and result share the WeChatScanItem type here. The call passes the
                // operation name SignInQrCode after the header dictionary and the app id and
                // secret arguments.
                return CallRestFulWebApi<WeChatScanItem>(weChatScanItem, WeChatConfig.ScanWeChatQrCodeApiUrl, WeChatConfig.RequestHeaderDict, "YOUR_APP_ID", "YOUR_APP_SECRET", "SignInQrCode");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The full exception text goes to standard output, and the caller receives only
                // the message inside a new WeChatScanItem built with true.
                return new WeChatScanItem(true, ex.Message);
            }

        }
        public delegate void SignInQrCodeHandler(WeChatScanItem weChatScanItem);
        /// <summary>
        /// Starts the request and returns immediately. The handler is called later with a
        /// WeChatScanItem, or not at all.
        /// </summary>
        public static void SignInQrCodeAsync(WeChatScanItem weChatScanItem, SignInQrCodeHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = SignInQrCode(weChatScanItem);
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
                                // This is an exact type comparison, so a result of any subclass of
                                // WeChatScanItem is discarded without calling the handler.
                                if (e.Result.GetType() != typeof(WeChatScanItem))
                                {
                                    return;
                                }
                                handler(e.Result as WeChatScanItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion


        #region UserInfo 9-用户微信信息
        /// <summary>
        /// UserInfo 9-用户微信信息
        /// </summary>
        /// <param name="weChatScanUserItem"></param>
        /// <returns></returns>
        private static UserItem UserInfo(WeChatScanUserItem weChatScanUserItem)
        {
            try
            {
                // Input and output types differ: a WeChatScanUserItem is sent and the reply is
                // read as a UserItem, which is why the delegate below is typed on UserItem.
                return CallRestFulWebApi<UserItem>(weChatScanUserItem, WeChatConfig.ScanWeChatQrCodeApiUrl, WeChatConfig.RequestHeaderDict, "YOUR_APP_ID", "YOUR_APP_SECRET", "UserInfo");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The error item is a UserItem, matching the declared return type rather than the
                // input type.
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void UserInfoHandler(UserItem userItem);
        /// <summary>
        /// Follows the same worker pattern as sign-in; the captured weChatScanUserItem is the
        /// object the background call sends.
        /// </summary>
        public static void UserInfoAsync(WeChatScanUserItem weChatScanUserItem, UserInfoHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = UserInfo(weChatScanUserItem);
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
                                // Only an exact UserItem reaches the handler, and a null handler
                                // or null result ends the callback quietly.
                                if (e.Result.GetType() != typeof(UserItem))
                                {
                                    return;
                                }
                                handler(e.Result as UserItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion

        #region UserInfoTestAsync 9-用户微信信息2-测试
        /// <summary>
        /// UserInfoTestAsync 9-用户微信信息2-测试
        /// </summary>
        /// <param name="weChatScanUserItem"></param>
        /// <returns></returns>
        private static UserItem UserInfoTestAsync(WeChatScanUserItem weChatScanUserItem)
        {
            try
            {
                // Despite its name, this method is synchronous. It differs from UserInfo only by
                // the operation name UserInfoTestAsync passed to the endpoint.
                return CallRestFulWebApi<UserItem>(weChatScanUserItem, WeChatConfig.ScanWeChatQrCodeApiUrl, WeChatConfig.RequestHeaderDict, "YOUR_APP_ID", "YOUR_APP_SECRET", "UserInfoTestAsync");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void UserInfoTestAsyncHandler(UserItem userItem);
        /// <summary>
        /// Background wrapper for the synchronous UserInfoTestAsync above, with its own delegate
        /// type that also receives a UserItem.
        /// </summary>
        public static void UserInfoTestAsyncAsync(WeChatScanUserItem weChatScanUserItem, UserInfoTestAsyncHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = UserInfoTestAsync(weChatScanUserItem);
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
                                if (e.Result.GetType() != typeof(UserItem))
                                {
                                    return;
                                }
                                // Called only after all three checks pass, so the argument is a
                                // non-null UserItem.
                                handler(e.Result as UserItem);
                            });
            // Queues the work on the thread pool. If the calling thread has a UI synchronization
            // context, the handler later runs on that thread.
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
