/*
 * Static settings for the DrateRex service calls: the key the calls sign with, and the
 * user-register and WeChat sign-in addresses. Each address is EsConfig.ServerUrl with a path
 * appended, built once when the class initializes, so a later change to ServerUrl does not reach
 * it.
 */
using DrateRex.EnterpriseManager;
using System.Collections.Generic;

namespace DrateRex
{
    static class Config
    {
        /// <summary>
        /// 签名密钥
        /// </summary>
        public static readonly string AppKey = "YOUR_APP_KEY";

        /// <summary>
        /// 用户注册服务地址
        /// </summary>
        public static readonly string UserRegisterManagerApiUrl = EsConfig.ServerUrl + "/api/UserRegister";
    }

    static class WeChatConfig
    {
        /// <summary>
        /// 微信扫码登录服务地址
        /// </summary>
        public static readonly string ScanWeChatQrCodeApiUrl = EsConfig.ServerUrl + "/api/WeChatOfficialAccounts";

        /// <summary>
        /// 请求头，每次调用前重新签名
        /// </summary>
        public static readonly Dictionary<string, string> RequestHeaderDict = new Dictionary<string, string>();
    }
}
