/*
 * Sets, reads and expires HTTP cookies through System.Web request and response objects. Values
 * written to the response go to the browser with the reply, and reads from the request return what
 * the browser sent with it.
 */
using System; 
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
namespace syneTia
{
    public class CookieReaderWriter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteCookie(HttpResponse response, string key, string value, int expires = 0)
        {
            HttpCookie cookie = response.Cookies[key];
            if (cookie != null)
            {
                cookie.Value = value;
            }
            else
            {
                cookie = new HttpCookie(key, value);
                response.Cookies.Add(cookie);
            }
            // expires counts days from now: 7 gives an expiry a week ahead, and 0 or less leaves a
            // session cookie.
            if (expires > 0)
            {
                cookie.Expires = DateTime.Now.AddDays(expires);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadCookie(HttpContext context, string key)
        {
            HttpCookie cookie = context.Request.Cookies[key];
            // Returns null when the request carries no cookie with that key.
            return cookie?.Value;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadCookie(HttpResponse response, string key)
        {
            // The response's indexer would add an empty cookie for a missing key, which would then
            // overwrite the browser's value, so the key is looked up first.
            HttpCookie cookie = response.Cookies.AllKeys.Contains(key, StringComparer.OrdinalIgnoreCase) ? response.Cookies[key] : null;
            return cookie?.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteCookie(HttpContext context, string key)
        {
            HttpCookie cookie = context.Request.Cookies[key];
            if (cookie != null)
            {
                // A date two days in the past makes the browser drop the cookie once the response
                // arrives; nothing is sent if the request lacked the cookie.
                cookie.Expires = DateTime.Now.AddDays(-2);
                context.Response.Cookies.Set(cookie);
            }
        }
    }
}
