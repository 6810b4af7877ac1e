/*
 * Serializable ES service entities: a login user, a client message and one page of messages, a
 * read-message log entry, a client version with its download address, and a font to activate.
 * Every class derives from BaseDataEntity and has the same two constructors. The parameterless one
 * is what object initializers, such as the example's, use to build a request. The other hands an
 * exception flag and a message to the base class.
 */
using syneTia;
using System;
using System.Collections.Generic;

namespace ZalveraCloudEntity.Enterprise
{
    /// <summary>
    ///     企业用户，登录后带回 Token
    /// </summary>
    [Serializable]
    public class EsUserItem : BaseDataEntity
    {
        /// <summary>
        /// UserName is not limited to a name: the example logs in with the phone number it has just
        /// registered. The Token it then reads comes from the base class, since this class declares
        /// none.
        /// </summary>
        public EsUserItem()
        {
        }

        /// <summary>
        /// The flag and message go to BaseDataEntity's Exception and ExceptionMessage, which
        /// callers test to tell an error reply from one that carries data.
        /// </summary>
        public EsUserItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        ///     密码
        /// </summary>
        public string Password { get; set; }
    }

    /// <summary>
    ///     客户端消息，查询时带 PageNum 和 PageSize
    /// </summary>
    [Serializable]
    public class EsMessageItem : BaseDataEntity
    {
        public EsMessageItem()
        {
        }

        public EsMessageItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        ///     内容
        /// </summary>
        public string Content { get; set; }
    }

    /// <summary>
    ///     客户端消息列表的一页，TotalCount 为消息总数
    /// </summary>
    [Serializable]
    public class EsMessageList : BaseDataEntity
    {
        public EsMessageList()
        {
        }

        public EsMessageList(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     本页消息
        /// </summary>
        public List<EsMessageItem> EsMessageItems { get; set; }
    }

    /// <summary>
    ///     客户端消息日志
    /// </summary>
    [Serializable]
    public class EsMessageLogItem : BaseDataEntity
    {
        public EsMessageLogItem()
        {
        }

        public EsMessageLogItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     已读消息的标识
        /// </summary>
        public int MessageId { get; set; }
    }

    /// <summary>
    ///     客户端版本
    /// </summary>
    [Serializable]
    public class EsClientVersionItem : BaseDataEntity
    {
        public EsClientVersionItem()
        {
        }

        public EsClientVersionItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        ///     下载地址
        /// </summary>
        public string DownloadUrl { get; set; }
    }

    /// <summary>
    ///     字体激活，Token 为登录所得
    /// </summary>
    [Serializable]
    public class EsFontActivateItem : BaseDataEntity
    {
        public EsFontActivateItem()
        {
        }

        public EsFontActivateItem(bool exception, string exceptionMessage) : base(exception, exceptionMessage)
        {
        }

        /// <summary>
        ///     字体名称
        /// </summary>
        public string FontName { get; set; }
    }
}
