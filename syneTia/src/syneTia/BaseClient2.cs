/*
 * Sends a named method call to a web service and turns the reply into an object of the caller's
 * type. Each overload checks its arguments, then packs the method name, the app key and the sender
 * serialized to JSON into a dictionary. It posts that dictionary through WebApiHelper.Post and
 * treats a reply starting with "2:" as a service error. Any other reply is deserialized as T. The
 * third overload also sends user and device details from a ParamModel, and every overload logs a
 * failure to the console and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace syneTia
{
    public class BaseClient2
    {
        /// <summary>
        /// The sender and the result share type T, so the reply is decoded into the same class that
        /// was sent.
        /// </summary>
        public static async Task<T> CallWebApi<T>(HttpClient httpClient, T sender, string apiUrl, string methodName, string appKey)
        {
            // Whitespace-only strings are rejected as well, and every failed check throws
            // ArgumentNullException before any network call.
            if (httpClient == null) { throw new ArgumentNullException(nameof(httpClient)); }
            if (sender == null) { throw new ArgumentNullException(nameof(sender)); }
            if (string.IsNullOrWhiteSpace(apiUrl)) { throw new ArgumentNullException(nameof(apiUrl)); }
            if (string.IsNullOrWhiteSpace(methodName)) { throw new ArgumentNullException(nameof(methodName)); }
            if (string.IsNullOrWhiteSpace(appKey)) { throw new ArgumentNullException(nameof(appKey)); }

            try
            {
                // The keys come from nameof, so the service receives the literal keys
                // "methodName", "appKey" and "sender", and renaming these parameters changes what
                // is posted.
                var dicData = new Dictionary<string, string>
                {
                    { nameof(methodName), methodName },
                    { nameof(appKey), appKey },
                    { nameof(sender), MyJsonConverter.SerializeObjectNullDefaultIgnore(sender) },
                };
                // ConfigureAwait(false) lets the rest of the method run without returning to the
                // caller's context, so it does not need the Windows Forms UI thread.
                var responseJson = await WebApiHelper.Post(httpClient, apiUrl, dicData).ConfigureAwait(false);
                // The whole reply text becomes the exception message, so callers see the service's
                // error instead of a JSON parse failure.
                if (responseJson.StartsWith("2:"))
                {
                    System.Console.WriteLine(responseJson);
                    throw new Exception(responseJson);
                }
                return MyJsonConverter.DeserializeObject<T>(responseJson);
            }
            catch (Exception ex)
            {
                // This covers network, error-reply and deserialization failures; the bare throw
                // keeps the original exception and its stack trace.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// The sender is typed as object here, so the request and reply types can differ, and T
        /// only decides how the reply is decoded.
        /// </summary>
        protected static async Task<T> CallWebApi<T>(HttpClient httpClient, object sender, string apiUrl, string methodName, string appKey)
        {
            if (httpClient == null) { throw new ArgumentNullException(nameof(httpClient)); }
            if (sender == null) { throw new ArgumentNullException(nameof(sender)); }
            if (string.IsNullOrWhiteSpace(apiUrl)) { throw new ArgumentNullException(nameof(apiUrl)); }
            if (string.IsNullOrWhiteSpace(methodName)) { throw new ArgumentNullException(nameof(methodName)); }
            if (string.IsNullOrWhiteSpace(appKey)) { throw new ArgumentNullException(nameof(appKey)); }

            try
            {
                var dicData = new Dictionary<string, string>
                {
                    { nameof(methodName), methodName },
                    { nameof(appKey), appKey },
                    { nameof(sender), MyJsonConverter.SerializeObjectNullDefaultIgnore(sender) },
                };
                var responseJson = await WebApiHelper.Post(httpClient, apiUrl, dicData).ConfigureAwait(false);
                if (responseJson.StartsWith("2:"))
                {
                    System.Console.WriteLine(responseJson);
                    throw new Exception(responseJson);
                }
                return MyJsonConverter.DeserializeObject<T>(responseJson);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// A null paramModel is replaced by a new ParamModel, so the second dictionary can still be
        /// built from its default values.
        /// </summary>
        protected static async Task<T> CallWebApi<T>(HttpClient httpClient, T sender, string apiUrl, string methodName, string appKey, ParamModel paramModel = null)
        {
            if (httpClient == null) { throw new ArgumentNullException(nameof(httpClient)); }
            if (sender == null) { throw new ArgumentNullException(nameof(sender)); }
            if (string.IsNullOrWhiteSpace(apiUrl)) { throw new ArgumentNullException(nameof(apiUrl)); }
            if (string.IsNullOrWhiteSpace(methodName)) { throw new ArgumentNullException(nameof(methodName)); }
            if (string.IsNullOrWhiteSpace(appKey)) { throw new ArgumentNullException(nameof(appKey)); }
            if (paramModel == null) { paramModel = new ParamModel();}
            try
            {
                var dicData = new Dictionary<string, string>
                {
                    { nameof(methodName), methodName },
                    { nameof(appKey), appKey },
                    { nameof(sender), MyJsonConverter.SerializeObjectNullDefaultIgnore(sender) },
                };
                // The keys are the property names, for example "UserGuid", and appKey is sent here
                // as well as in dicData.
                var dicParam = new Dictionary<string, string>
                {
                    { nameof(paramModel.UserGuid), paramModel.UserGuid },
                    { nameof(paramModel.UserToken), paramModel.UserToken },
                    { nameof(paramModel.SmsGuid), paramModel.SmsGuid },
                    { nameof(paramModel.SmsToken), paramModel.SmsToken },
                    { nameof(paramModel.PlatformId), paramModel.PlatformId },
                    { nameof(paramModel.ClientVersion), paramModel.ClientVersion },
                    { nameof(paramModel.DiskSn), paramModel.DiskSn },
                    { nameof(paramModel.ClientOemTag), paramModel.ClientOemTag },
                    { nameof(appKey), appKey },
                };
                var responseJson = await WebApiHelper.Post(httpClient, apiUrl, dicData, dicParam).ConfigureAwait(false);
                if (responseJson.StartsWith("2:"))
                {
                    System.Console.WriteLine(responseJson);
                    throw new Exception(responseJson);
                }
                return MyJsonConverter.DeserializeObject<T>(responseJson);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
