/*
 * The base class of the web service managers. Each call blocks until the reply is in, so it can
 * run on a manager's BackgroundWorker thread. All calls share one HttpClient. CallWebApi runs
 * BaseClient2's call; CallEsWebApi sends the ES model's six fields as headers; CallRestFulWebApi
 * signs the given header dictionary and sends the action name in the form. A reply starting with
 * "2:" is a service error and is thrown with the whole reply as its message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace syneTia
{
    public class BaseClient : BaseClient2
    {
        private static readonly HttpClient SharedHttpClient = new HttpClient();

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static T CallWebApi<T>(T sender, string apiUrl, string methodName, string appKey)
        {
            // GetResult rethrows the call's own exception rather than an AggregateException.
            return CallWebApi(SharedHttpClient, sender, apiUrl, methodName, appKey).GetAwaiter().GetResult();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static T CallEsWebApi<T>(object sender, string apiUrl, EsCommonParamModel paramModel)
        {
            var dicData = new Dictionary<string, string>
            {
                { nameof(sender), MyJsonConverter.SerializeObjectNullDefaultIgnore(sender) },
            };
            var dicParam = new Dictionary<string, string>
            {
                { nameof(paramModel.Appid), paramModel.Appid },
                { nameof(paramModel.Timestamp), paramModel.Timestamp },
                { nameof(paramModel.Sign), paramModel.Sign },
                { nameof(paramModel.PlatformId), paramModel.PlatformId },
                { nameof(paramModel.ClientVersion), paramModel.ClientVersion },
                { nameof(paramModel.DiskSn), paramModel.DiskSn },
            };
            return Reply<T>(WebApiHelper.Post(SharedHttpClient, apiUrl, dicData, dicParam));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static T CallRestFulWebApi<T>(object sender, string apiUrl, Dictionary<string, string> header, string appId, string appKey, string actionName)
        {
            BaseClientHelper.SignHeader(header, appId, appKey, actionName);
            var dicData = new Dictionary<string, string>
            {
                { nameof(actionName), actionName },
                { nameof(sender), MyJsonConverter.SerializeObjectNullDefaultIgnore(sender) },
            };
            return Reply<T>(WebApiHelper.Post(SharedHttpClient, apiUrl, dicData, header));
        }

        private static T Reply<T>(Task<string> post)
        {
            var responseJson = post.GetAwaiter().GetResult();
            if (responseJson.StartsWith("2:"))
            {
                Console.WriteLine(responseJson);
                throw new Exception(responseJson);
            }
            return MyJsonConverter.DeserializeObject<T>(responseJson);
        }
    }
}
