/*
 * Holds the enterprise endpoint addresses and the helpers that sign each request. Every URL is
 * ServerUrl joined with a path looked up by name in the ResourcesES resource set. GenerateSign
 * hashes the app key, app id, method name and timestamp, and callers also send the app id and
 * timestamp in plain fields.
 */
using syneTia;
using System;
using System.Resources;
using System.Text;

namespace DrateRex.EnterpriseManager
{
    static class EsConfig
    {
        /// <summary>
        /// 签名密钥
        /// </summary>
        public static readonly string AppKey = "YOUR_APP_KEY";
        /// <summary>
        /// Appid
        /// </summary>
        public static readonly string Appid = "YOUR_APPID";

        /// <summary>
        /// 服务器地址
        /// </summary>
        public static readonly string ServerUrl = System.Configuration.ConfigurationManager.AppSettings["ServerUrl"] ?? "http://203.0.113.10";
        /// <summary>
        /// Static initializers run in text order, so ServerUrl and this resource manager must stay
        /// above the URL fields that use them. If they were moved below, the manager would still be
        /// null when those fields are built.
        /// </summary>
        private static readonly ResourceManager ESHFApiUrlRm = new ResourceManager(
            "DrateRex.ResourcesES", System.Reflection.Assembly.GetExecutingAssembly());

        //ESHFApiUrl
        //1-用户登录
        public static readonly string EsAuthUserLoginApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsAuthUserLoginApiUrl");
        //2-字体列表
        public static readonly string EsAuthFontListApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsAuthFontListApiUrl");
        //3-可购买字体列表
        public static readonly string EsPurchasableFontListApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsPurchasableFontListApiUrl");
        //4-搜索字体列表
        public static readonly string EsFontSearchListApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsFontSearchListApiUrl");
        //5-获取最新版本
        public static readonly string EsLatestClientVersionApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsLatestClientVersionApiUrl");
        //6-字体激活添加
        public static readonly string EsAddEsFontActivateApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsAddEsFontActivateApiUrl");
        //7-字体激活删除
        public static readonly string EsRemoveEsFontActivateApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsRemoveEsFontActivateApiUrl");
        //8字体授权
        public static readonly string EsFontAuthRangeListApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsFontAuthRangeListApiUrl");
        //9-客户端消息列表查询
        public static readonly string EsMessageListApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsMessageListApiUrl");
        //10-客户端消息日志查询
        public static readonly string EsAddEsMessageLogApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsAddEsMessageLogApiUrl");
        //11-字体购买申请
        public static readonly string EsAddEsFontPurchaseRequestApiUrl = ServerUrl + ESHFApiUrlRm.GetString("EsAddEsFontPurchaseRequestApiUrl");

        /// <summary>
        /// 生成签名
        /// </summary>
        /// <param name="timeStamp">与签名一同发送的时间戳</param>
        /// <returns></returns>
        public static string GenerateSign(string methodName, string timeStamp)
        {
            // For method EsUserLogin and timestamp 1500000000000, the hashed text is the key, then
            // appid=<Appid>&method=EsUserLogin&timestamp=1500000000000, then the key again.
            // Callers pass the same timestamp string that they put in the Timestamp field.
            return Md5Coder.Md5(AppKey + "appid=" + Appid + "&method=" + methodName + "&timestamp=" + timeStamp + AppKey);
        }

        public static string GetTimeStamp()
        {
            System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            // The Unix epoch, taken as UTC, is converted to local time and subtracted from local
            // now, which gives the elapsed ticks. For example, a difference of 15,000,000,000,000
            // ticks divided by 10,000 ticks per millisecond gives 1,500,000,000,000, a 13-digit
            // value.
            long timeStamp = (DateTime.Now.Ticks - time.Ticks) / TimeSpan.TicksPerMillisecond;   //除10000调整为13位
            return timeStamp.ToString();
        }
    }
}
