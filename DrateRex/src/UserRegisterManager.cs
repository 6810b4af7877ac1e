/*
 * Sends phone and email account requests to one user-registration endpoint: registration, password
 * reset, and resending of registration or reset emails. Each operation is a private synchronous
 * call and a public BackgroundWorker wrapper that reports back through its own delegate. All six
 * pass a UserItem to CallWebApi with Config.UserRegisterManagerApiUrl and Config.AppKey, and they
 * differ only in the operation-name string. Failures are written to the console and returned as a
 * UserItem carrying the exception message. The wrappers forward only results whose runtime type is
 * exactly UserItem.
 */
using ZalveraCloudEntity;
using syneTia;
using System;
using System.ComponentModel;

namespace DrateRex
{
    /// <summary>
    /// Uses Config rather than EsConfig, so none of the enterprise timestamp or signature
    /// parameters are built here; the URL and key come from Config.
    /// </summary>
    public class UserRegisterManager : BaseClient
    {
        #region RegisterPhoneUser
        /// <summary>
        /// RegisterPhoneUser
        /// </summary>
        /// <param name="userItem"></param>
        /// <returns></returns>
        private static UserItem RegisterPhoneUser(UserItem userItem)
        {
            try
            {
                // The operation-name string is the only argument that differs from the other five
                // calls; the URL and key are identical.
                return CallWebApi<UserItem>(userItem, Config.UserRegisterManagerApiUrl, "RegisterPhoneUser", Config.AppKey);
            }
            catch (Exception ex)
            {
                // Console.WriteLine prints the exception's full text, including its stack trace,
                // before it is reduced to its message for the caller.
                Console.WriteLine(ex);
                // The caller gets a new UserItem built from true and the message, so a failed call
                // still reaches the handler as a UserItem rather than surfacing as an exception.
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void RegisterPhoneUserHandler(UserItem userItem);
        /// <summary>
        /// Returns immediately after starting the worker. The DoWork delegate captures a reference
        /// to userItem, not a copy, so changes the caller makes to it afterwards can affect what is
        /// sent.
        /// </summary>
        public static void RegisterPhoneUserAsync(UserItem userItem, RegisterPhoneUserHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                // Runs on a thread-pool thread, and whatever it returns becomes
                                // e.Result for the completion step.
                                e.Result = RegisterPhoneUser(userItem);
                            });
            bw.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
                            delegate (object sender, RunWorkerCompletedEventArgs e)
                            {
                                // A null handler skips the callback, but the request has already
                                // been sent by this point.
                                if (handler == null)
                                {
                                    return;
                                }
                                if (e.Result == null)
                                {
                                    return;
                                }
                                // This is an exact type check, so any subclass of UserItem is
                                // treated like a wrong type and dropped.
                                if (e.Result.GetType() != typeof(UserItem))
                                {
                                    return;
                                }
                                handler(e.Result as UserItem);
                            });
            // Schedules DoWork. The completion delegate is raised on the calling thread when that
            // thread has a synchronization context, as a UI thread does.
            bw.RunWorkerAsync();
        }
        #endregion
        #region ResetPhonePwd
        /// <summary>
        /// ResetPhonePwd
        /// </summary>
        /// <param name="userItem"></param>
        /// <returns></returns>
        private static UserItem ResetPhonePwd(UserItem userItem)
        {
            try
            {
                // Same endpoint and key as registration; only the operation name ResetPhonePwd
                // changes.
                return CallWebApi<UserItem>(userItem, Config.UserRegisterManagerApiUrl, "ResetPhonePwd", Config.AppKey);
            }
            catch (Exception ex)
            {
                // The exception is logged to the console exactly as in the other five operations
                // before the message is returned.
                Console.WriteLine(ex);
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void ResetPhonePwdHandler(UserItem userItem);
        /// <summary>
        /// Every operation has its own delegate type even though each takes a UserItem, so a
        /// RegisterPhoneUserHandler cannot be passed here without wrapping it.
        /// </summary>
        public static void ResetPhonePwdAsync(UserItem userItem, ResetPhonePwdHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = ResetPhonePwd(userItem);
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
                                handler(e.Result as UserItem);
                            });
            // Like every wrapper here, this starts the request and returns without waiting.
            bw.RunWorkerAsync();
        }
        #endregion

        #region RegisterEmailUser
        /// <summary>
        /// RegisterEmailUser
        /// </summary>
        /// <param name="userItem"></param>
        /// <returns></returns>
        private static UserItem RegisterEmailUser(UserItem userItem)
        {
            try
            {
                // Email registration sends the same UserItem type as phone registration, and this
                // code does not check which fields are filled.
                return CallWebApi<UserItem>(userItem, Config.UserRegisterManagerApiUrl, "RegisterEmailUser", Config.AppKey);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void RegisterEmailUserHandler(UserItem userItem);
        /// <summary>
        /// Each call builds its own BackgroundWorker, so two quick registrations produce two
        /// requests and two callbacks.
        /// </summary>
        public static void RegisterEmailUserAsync(UserItem userItem, RegisterEmailUserHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = RegisterEmailUser(userItem);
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
                                // Reached only when the handler is non-null and the result is
                                // exactly a UserItem.
                                handler(e.Result as UserItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion

        #region ResetEmailPwd
        /// <summary>
        /// ResetEmailPwd
        /// </summary>
        /// <param name="userItem"></param>
        /// <returns></returns>
        private static UserItem ResetEmailPwd(UserItem userItem)
        {
            try
            {
                // ResetEmailPwd differs from ResetPhonePwd only by this name string.
                return CallWebApi<UserItem>(userItem, Config.UserRegisterManagerApiUrl, "ResetEmailPwd", Config.AppKey);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void ResetEmailPwdHandler(UserItem userItem);
        /// <summary>
        /// The worker is not stored anywhere, so callers cannot cancel or await it; the handler is
        /// the only completion signal.
        /// </summary>
        public static void ResetEmailPwdAsync(UserItem userItem, ResetEmailPwdHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                // The result of ResetEmailPwd, already converted from any
                                // exception, is stored here for the completion delegate.
                                e.Result = ResetEmailPwd(userItem);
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
                                handler(e.Result as UserItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion

        #region ResendRegisterEmail
        /// <summary>
        /// ResendRegisterEmail
        /// </summary>
        /// <param name="userItem"></param>
        /// <returns></returns>
        private static UserItem ResendRegisterEmail(UserItem userItem)
        {
            try
            {
                // Resending the registration email goes through the same path as the other
                // operations, under the name ResendRegisterEmail.
                return CallWebApi<UserItem>(userItem, Config.UserRegisterManagerApiUrl, "ResendRegisterEmail", Config.AppKey);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void ResendRegisterEmailHandler(UserItem userItem);
        /// <summary>
        /// Each call sends one request, and nothing here limits how often it can run.
        /// </summary>
        public static void ResendRegisterEmailAsync(UserItem userItem, ResendRegisterEmailHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = ResendRegisterEmail(userItem);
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
                                handler(e.Result as UserItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion

        #region ResendResetPwdEmail
        /// <summary>
        /// ResendResetPwdEmail
        /// </summary>
        /// <param name="userItem"></param>
        /// <returns></returns>
        private static UserItem ResendResetPwdEmail(UserItem userItem)
        {
            try
            {
                // The last of the six operations, named ResendResetPwdEmail. Failures follow the
                // same path: console output, then a UserItem.
                return CallWebApi<UserItem>(userItem, Config.UserRegisterManagerApiUrl, "ResendResetPwdEmail", Config.AppKey);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new UserItem(true, ex.Message);
            }

        }
        public delegate void ResendResetPwdEmailHandler(UserItem userItem);
        public static void ResendResetPwdEmailAsync(UserItem userItem, ResendResetPwdEmailHandler handler)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(
                            delegate (object sender, DoWorkEventArgs e)
                            {
                                e.Result = ResendResetPwdEmail(userItem);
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
                                // The handler runs after the completion checks, with a non-null
                                // UserItem.
                                handler(e.Result as UserItem);
                            });
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
