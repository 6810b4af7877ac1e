/*
 * Posts a dictionary to a web address as an HTML form and hands back the reply's text. The second
 * overload also sends a dictionary of request headers. Every await uses ConfigureAwait(false), so
 * a caller may wait on the task from any thread.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace syneTia
{
    public static class WebApiHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Task<string> Post(HttpClient httpClient, string url, Dictionary<string, string> data)
        {
            return Post(httpClient, url, data, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<string> Post(HttpClient httpClient, string url, Dictionary<string, string> data, Dictionary<string, string> param)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(data) })
            {
                if (param != null)
                {
                    foreach (var pair in param)
                    {
                        request.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                    }
                }
                using (var response = await httpClient.SendAsync(request).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
        }
    }
}
