/*
 * Serializable entities for user registration and WeChat QR sign-in. One is a user known by phone
 * or email, with a password and a reset code. Another is a QR code's ticket and address, and the
 * last is the ticket of a scanned user. Like the ES entities, each has a parameterless constructor
 * and one that passes an exception flag and message to BaseDataEntity.
 */
using syneTia;
using System;

namespace ZalveraCloudEntity
{
    /// <summary>
    ///     用户
    /// </summary>
    [Serializable]
    public class UserItem : BaseDataEntity
    {
        /// <summary>
        /// The example fills only Phone and Password to register, so Email and Code stay null in
        /// that request.
        /// </summary>
        public UserItem()
        {
        }

        public UserItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     手机号
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        ///     邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        ///     密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        ///     验证码，重置密码时使用
        /// </summary>
        public string Code { get; set; }
    }

    /// <summary>
    ///     微信扫码登录
    /// </summary>
    [Serializable]
    public class WeChatScanItem : BaseDataEntity
    {
        public WeChatScanItem()
        {
        }

        public WeChatScanItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     二维码票据
        /// </summary>
        public string Ticket { get; set; }

        /// <summary>
        ///     二维码地址
        /// </summary>
        public string QrCodeUrl { get; set; }
    }

    /// <summary>
    ///     微信扫码用户
    /// </summary>
    [Serializable]
    public class WeChatScanUserItem : BaseDataEntity
    {
        public WeChatScanUserItem()
        {
        }

        public WeChatScanUserItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     二维码票据
        /// </summary>
        public string Ticket { get; set; }
    }
}
