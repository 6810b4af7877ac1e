/*
 * Carries per-client request values: a client GUID and check token, an SMS code GUID and code,
 * platform id, client version, disk serial and OEM tag. Every property is an auto-implemented
 * string with no default or validation, so each is null until set. NoInlining on every accessor
 * keeps each get and set a real method call.
 */
using System.Runtime.CompilerServices;

namespace syneTia
{
    /// <summary>
    /// The platform id documentation lists 07 for Windows and 08 for OSX, but the property takes
    /// any string. Nothing here checks it or any other value.
    /// </summary>
    public class ParamModel
    {
        /// <summary>
        /// 获取或设置 客户端唯一标识.
        /// </summary>
        public string UserGuid { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets or sets 客户端身份校验Token.
        /// </summary>
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets or sets 短信验证码GUID.
        /// </summary>
        public string SmsGuid { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets or sets 短信验证码.
        /// </summary>
        public string SmsToken { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets or sets 平台id：07Windows,08OSX.
        /// </summary>
        public string PlatformId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets or sets 客户端的版本号.
        /// </summary>
        public string ClientVersion { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets or sets 磁盘编号.
        /// </summary>
        public string DiskSn { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets or sets 客户端OEM标记.
        /// </summary>
        public string ClientOemTag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
