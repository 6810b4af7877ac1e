/*
 * Builds signed headers for calls to the vendor web service. Both overloads put the app id and one
 * timestamp into a header dictionary. They then sort three key=value strings (app id, action,
 * timestamp), join them with ampersands, wrap the result in the app key on both sides, and store
 * its MD5 as the signature. The first overload fills a dictionary the caller passes in; the second
 * builds a new one from a parameter model and returns it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace syneTia
{
    public static class BaseClientHelper
    {

        /// <summary>
        /// 用传入的参数对header进行签名认证
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SignHeader(Dictionary<string, string> header, string appId, string appKey, string actionName)
        {
            if (header == null)
            {
                header = new Dictionary<string, string>();
            }

            try
            {
                // Using the indexer when the key exists, and Add otherwise, lets a dictionary be
                // signed again: the old value is overwritten instead of Add throwing on a
                // duplicate key.
                if (header.ContainsKey("norriNia-Appid"))
                {
                    header["norriNia-Appid"] = appId;
                }
                else
                {
                    header.Add("norriNia-Appid", appId);
                }

                // The timestamp is read once, so the header and the signed text carry the same
                // string.
                string timeStamp = Environ.LongTimeStamp;

                if (header.ContainsKey("norriNia-Timestamp"))
                {
                    header["norriNia-Timestamp"] = timeStamp;
                }
                else
                {
                    header.Add("norriNia-Timestamp", timeStamp);
                }

                // The action name is signed, but this method never adds it as a header.
                List<string> pairs = new List<string>
                {
                    "norriNia-Appid" + "=" + appId,
                "norriNia-Action" + "=" + actionName,
                "norriNia-Timestamp" + "=" + timeStamp
                };

                // All keys share the norriNia- prefix, so the order comes from the next letters.
                // With appId a1, action get and timestamp 123, the joined text is
                // norriNia-Action=get&norriNia-Appid=a1&norriNia-Timestamp=123.
                pairs.Sort();
                //拼接的字符串为 key1=value1&key2=value2...（key1<key2...，排序方式为ASCII码排序）
                // The app key surrounds the text on both ends and is never placed in a header.
                // With key k, the hashed input is k, then the joined text, then k.
                var norriNiaSignature = Md5Coder.Md5(appKey + String.Join("&", pairs) + appKey);

                if (header.ContainsKey("norriNia-Signature"))
                {
                    header["norriNia-Signature"] = norriNiaSignature;
                }
                else
                {
                    header.Add("norriNia-Signature", norriNiaSignature);
                }
            }

            catch (Exception exception)
            {
                // A bare throw keeps the original stack trace for the caller.
                Console.WriteLine(exception);
                throw;
            }
        }


        /// <summary>
        /// Same scheme as the overload above, but the app id, key and action come from the model. A
        /// null model fails on its first property read and is logged and rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> SignHeader(CommonParamModel commonParamModel)
        {
            try
            {
                Dictionary<string, string> header = new Dictionary<string, string>();

                if (header.ContainsKey("norriNia-Appid"))
                {
                    header["norriNia-Appid"] = commonParamModel.Appid;
                }
                else
                {
                    header.Add("norriNia-Appid", commonParamModel.Appid);
                }

                string timeStamp = Environ.LongTimeStamp;

                if (header.ContainsKey("norriNia-Timestamp"))
                {
                    header["norriNia-Timestamp"] = timeStamp;
                }
                else
                {
                    header.Add("norriNia-Timestamp", timeStamp);
                }

                List<string> pairs = new List<string>
                {
                    "norriNia-Appid" + "=" + commonParamModel.Appid,
                "norriNia-Action" + "=" + commonParamModel.ActionName,
                "norriNia-Timestamp" + "=" + timeStamp
                };

                pairs.Sort();
                //拼接的字符串为 key1=value1&key2=value2...（key1<key2...，排序方式为ASCII码排序）
                var norriNiaSignature = Md5Coder.Md5(commonParamModel.AppKey + String.Join("&", pairs) + commonParamModel.AppKey);

                if (header.ContainsKey("norriNia-Signature"))
                {
                    header["norriNia-Signature"] = norriNiaSignature;
                }
                else
                {
                    header.Add("norriNia-Signature", norriNiaSignature);
                }
                return header;

            }

            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }
    }
}
