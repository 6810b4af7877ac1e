/*
 * Provides an ordinal string comparer for sorting and static helpers that turn text into Base64
 * and back through a chosen Encoding. Each one-argument overload forwards to its two-argument
 * form, so each direction's conversion logic lives in one place.
 */
using System;
using System.Collections.Generic; 
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace syneTia
{
    public class NameComparer : IComparer<string>
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int Compare(string x, string y)
        {
            // Compares UTF-16 code units without culture rules, so "Z" (0x5A) sorts before "a"
            // (0x61); a null sorts before any string.
            return String.CompareOrdinal(x, y);
        }
    }

    public class Base64Coder
    {
        #region encode
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string ToBase64(string s)
        { return ToBase64(s, System.Text.Encoding.Unicode); }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string ToBase64(string s, System.Text.Encoding encoding)
        {
            return Convert.ToBase64String(encoding.GetBytes(s));
        }
        #endregion

        #region decode
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string FromBase64(string s)
        { return FromBase64(s, System.Text.Encoding.Unicode); }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string FromBase64(string s, System.Text.Encoding encoding)
        {
            try
            {
                // Read the bytes back with the same encoding ToBase64 used; a different one yields
                // wrong text rather than an exception.
                return encoding.GetString(Convert.FromBase64String(s));
            }
            catch (Exception exc)
            {
                Console.Write(exc.Message);
                return null;
            }
        }
        #endregion
    }

    public class Md5Coder
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string Md5(string s)
        {
            // The UTF-8 bytes of the text, hashed and written as 32 lower-case hex digits.
            using (var md5 = MD5.Create())
            {
                var builder = new StringBuilder();
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(s)))
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }

    public class MyJsonConverter
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string SerializeObjectNullDefaultIgnore(object value)
        {
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore
            });
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
