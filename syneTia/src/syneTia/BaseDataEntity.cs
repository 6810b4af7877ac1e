/*
 * Serves as a base record that derived entities extend with their own properties. It carries
 * paging totals, an error state (the Exception flag, ErrorCode, ExceptionCode and
 * ExceptionMessage), a lazily filled timestamp and a date stamp. Records are built in one of two
 * ways. GetEntityByJson never throws and reports failure through the returned object's error
 * fields. WriteValue copies the current row of a data reader into same-named properties of the
 * runtime type, so properties declared in derived classes are filled too. CheckData validates
 * required values and records the first failure through SetException, and callers read that back
 * from the error fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json;

namespace syneTia
{
    /// <summary>
    ///     数据实体类
    /// </summary>
    [Serializable]
    public class BaseDataEntity : IDisposable
    {
        #region 构造函数/析构函数

        /// <summary>
        ///     无参构造函数
        /// </summary>
        public BaseDataEntity()
        {
        }

        /// <summary>
        ///     有参构造函数
        /// </summary>
        /// <param name="exception">异常</param>
        /// <param name="exceptionMessage">异常消息</param>
        public BaseDataEntity(bool exception, string exceptionMessage)
        {
            // The flag is stored exactly as given, so a message can accompany a false flag.
            Exception = exception;
            ExceptionMessage = exceptionMessage;
        }

        /// <summary>
        ///     有参构造函数
        /// </summary>
        /// <param name="exceptionCode">异常代码</param>
        /// <param name="exceptionMessage">异常消息</param>
        public BaseDataEntity(string exceptionCode, string exceptionMessage)
        {
            // Unlike SetException(string, string), which derives the flag from the code, this
            // constructor always marks the record as failed, even when exceptionCode is null or
            // blank.
            Exception = true;
            ExceptionCode = exceptionCode;
            ExceptionMessage = exceptionMessage;
        }

        /// <summary>
        ///     有参构造函数
        /// </summary>
        /// <param name="dataReader">数据读取器</param>
        public BaseDataEntity(IDataReader dataReader)
        {
            // Fills properties from the row the reader is currently positioned on, so the caller
            // must already have called Read on it; columns that match no property are ignored.
            WriteValue(dataReader);
        }

        /// <summary>
        ///     析构函数
        /// </summary>
        public virtual void Dispose()
        {
        }

        #endregion

        #region 公有属性

        /// <summary>
        ///     全球唯一标识符
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        ///     标识
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        ///     当前页
        /// </summary>
        [JsonProperty("pageNum")]
        public int PageNum { get; set; }

        /// <summary>
        ///     页面大小
        /// </summary>
        [JsonProperty("pageSize")]
        public int PageSize { get; set; }

        /// <summary>
        ///     总页数
        /// </summary>
        [JsonProperty("pageCount")]
        public int PageCount { get; set; }

        /// <summary>
        ///     总记录数
        /// </summary>
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }

        /// <summary>
        ///     排序标志
        /// </summary>
        public int OrderTag { get; set; }

        /// <summary>
        ///     包含禁用
        /// </summary>
        public bool ContainDisabled { get; set; }

        /// <summary>
        ///     禁用
        /// </summary>
        public bool IsDisabled { get; set; }

        /// <summary>
        ///     错误代码
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        ///     异常
        /// </summary>
        public bool Exception { get; set; }

        /// <summary>
        ///     异常代码
        /// </summary>
        public string ExceptionCode { get; set; }

        /// <summary>
        ///     异常消息
        /// </summary>
        public string ExceptionMessage { get; set; }

        /// <summary>
        ///     时间戳
        /// </summary>
        private string _timeStamp;

        /// <summary>
        ///     时间戳
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("时间戳")]
        public string TimeStamp
        {
            get
            {
                // A null or blank backing value is replaced on first read, so the stamp stays
                // fixed for later reads until it is set again or RefreshCurrentDateTimeStamp runs;
                // setting it to null or blank makes the next read take a fresh value.
                if (string.IsNullOrWhiteSpace(_timeStamp))
                {
                    _timeStamp = Environ.TimeStamp;
                }

                return _timeStamp;
            }
            set
            {
                _timeStamp = value;
            }
        }

        /// <summary>
        ///     日期戳
        /// </summary>
        public string DateStamp { get; set; }

        /// <summary>
        ///     口令牌
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        ///     标签
        /// </summary>
        public int Tag { get; set; }

        #endregion

        #region 公有方法

        /// <summary>
        ///     使用Json反序列化获取数据实体类
        /// </summary>
        /// <param name="json">Json数据实体序列化文本</param>
        /// <returns>数据实体类</returns>
        public static BaseDataEntity GetEntityByJson(string json)
        {
            // Null or blank input yields a failed record instead of an exception, and the message
            // comes from an ArgumentNullException built only to produce its text.
            if (string.IsNullOrWhiteSpace(json))
            {
                return new BaseDataEntity
                {
                    Exception = true, ExceptionMessage = new ArgumentNullException("Json不能为空！").Message
                };
            }

            try
            {
                // Only id, pageNum, pageSize, pageCount and totalCount carry explicit JSON names;
                // the other properties are matched by their own names. The result is always the
                // base type, so members that exist only in derived classes are not read.
                return JsonConvert.DeserializeObject<BaseDataEntity>(json);
            }
            catch (Exception exception)
            {
                // Malformed JSON is reported through the returned record's ExceptionMessage, so
                // callers must check the Exception flag rather than catch.
                return new BaseDataEntity { Exception = true, ExceptionMessage = exception.Message };
            }
        }

        /// <summary>
        ///     检测数据
        /// </summary>
        /// <param name="propertyDict">数据实体类的属性字典集</param>
        /// <returns>检测结果</returns>
        public bool CheckData(Dictionary<string, object> propertyDict)
        {
            // A record that is already in an error state fails immediately and keeps its existing
            // message, without examining any value.
            if (Exception)
            {
                return false;
            }

            // Each key is the label used in the message and each value is checked by its runtime
            // type; the loop stops at the first failure, setting ErrorCode 24 and a message built
            // from that key.
            foreach (var property in propertyDict)
            {
                if (property.Value == null)
                {
                    SetException(24, "请输入" + property.Key + "！");
                    return false;
                }

                var type = property.Value.GetType();

                switch (Type.GetTypeCode(type))
                {
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                        // For Int16 and Int32 values, anything not positive counts as missing; for
                        // example, a value of 0 under the key "Font" fails with the "select"
                        // message.
                        if (Convert.ToInt32(property.Value) <= 0)
                        {
                            SetException(24, "请选择" + property.Key + "！");
                            return false;
                        }

                        break;

                    case TypeCode.Int64:
                        // The unbox is valid because this branch is reached only when the boxed
                        // value is a long.
                        if ((long)property.Value <= 0)
                        {
                            SetException(24, "请选择" + property.Key + "！");
                            return false;
                        }

                        break;

                    case TypeCode.String:
                        if (string.IsNullOrWhiteSpace((string)property.Value))
                        {
                            SetException(24, "请输入" + property.Key + "！");
                            return false;
                        }

                        break;

                    // Float values are accepted as they are, with no range check.
                    case TypeCode.Single:
                        break;

                    default:
                        // Among generic values, only List<int> and List<string> are checked, and
                        // an empty list fails; any other generic type passes unchecked.
                        if (type.IsGenericType)
                        {
                            if (type == typeof(List<int>))
                            {
                                if (property.Value == null || ((List<int>)property.Value).Count == 0)
                                {
                                    SetException(24, "请输入" + property.Key + "！");
                                    return false;
                                }
                            }
                            else if (type == typeof(List<string>))
                            {
                                if (property.Value == null || ((List<string>)property.Value).Count == 0)
                                {
                                    SetException(24, "请输入" + property.Key + "！");
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // Every other non-generic type, such as bool, double, decimal or
                            // DateTime, fails here with this message.
                            SetException(24, property.Key + "日期类型不符合要求！");
                            return false;
                        }

                        break;
                }
            }

            return true;
        }

        /// <summary>
        ///     设置日期戳
        /// </summary>
        public void AutoSetDateStamp()
        {
            // Takes the first 8 characters of TimeStamp, which also creates the timestamp if it is
            // blank; Substring throws if the stamp is shorter than 8 characters.
            DateStamp = TimeStamp.Substring(0, 8);
        }

        /// <summary>
        ///     获取当前日期戳
        /// </summary>
        public void GetCurrentDateStamp()
        {
            DateStamp = Environ.DateStamp;
        }

        /// <summary>
        ///     刷新当前的时间戳和日期戳
        /// </summary>
        public void RefreshCurrentDateTimeStamp()
        {
            // Both values are overwritten, unlike AutoSetDateStamp, which derives the date from
            // the existing timestamp.
            TimeStamp = Environ.TimeStamp;
            DateStamp = Environ.DateStamp;
        }

        /// <summary>
        ///     设置异常
        /// </summary>
        /// <param name="exceptionMessage">异常消息</param>
        public void SetException(string exceptionMessage)
        {
            ExceptionMessage = exceptionMessage;
            // The flag follows the message, so passing a null or blank message also clears the
            // error state.
            Exception = !string.IsNullOrWhiteSpace(ExceptionMessage);
        }

        /// <summary>
        ///     设置异常
        /// </summary>
        /// <param name="exceptionCode">异常代码</param>
        /// <param name="exceptionMessage">异常消息</param>
        public void SetException(string exceptionCode, string exceptionMessage)
        {
            ExceptionCode = exceptionCode;
            ExceptionMessage = exceptionMessage;
            // Here the flag follows the code, not the message, so a message with a blank code
            // leaves the record marked as not failed.
            Exception = !string.IsNullOrWhiteSpace(ExceptionCode);
        }

        /// <summary>
        ///     设置异常
        /// </summary>
        /// <param name="errorCode">异常代码</param>
        /// <param name="exceptionMessage">异常消息</param>
        public void SetException(int errorCode, string exceptionMessage)
        {
            ErrorCode = errorCode;
            ExceptionMessage = exceptionMessage;
            // ErrorCode is stored even when the message is blank, but the flag then becomes false;
            // CheckData always calls this overload with code 24.
            Exception = !string.IsNullOrWhiteSpace(ExceptionMessage);
        }

        /// <summary>
        ///     获取属性字典集
        /// </summary>
        /// <returns>属性字典集</returns>
        public Dictionary<string, string> GetPropertyDictionary()
        {
            var dict = new Dictionary<string, string>();

            // Reflection runs on the runtime type, so a derived entity's public properties are
            // included; only properties carrying a DescriptionAttribute are added. On a plain base
            // instance, the result is the single entry TimeStamp mapped to its description.
            foreach (var property in GetType().GetProperties())
            {
                var infos = property.GetCustomAttributes(typeof(DescriptionAttribute), true);

                if (infos.Length > 0)
                {
                    var description = infos[0] as DescriptionAttribute;

                    if (description != null)
                    {
                        dict.Add(property.Name, description.Description);
                    }
                }
            }

            return dict;
        }

        /// <summary>
        ///     获取属性的值
        /// </summary>
        /// <param name="propertyName">属性的名称</param>
        /// <returns>属性的值</returns>
        public object GetPropertyValue(string propertyName)
        {
            // The lookup is case-sensitive and returns null for an unknown name, so a null result
            // cannot tell a missing property from one whose value is null.
            var info = GetType().GetProperty(propertyName);

            return info?.GetValue(this, null);
        }

        /// <summary>
        ///     设置属性的值
        /// </summary>
        /// <param name="propertyName">属性的名称</param>
        /// <param name="value">属性的值</param>
        public void SetPropertyValue(string propertyName, object value)
        {
            var info = GetType().GetProperty(propertyName);

            // An unknown name is silently ignored; a value whose type does not fit the property
            // makes SetValue throw.
            info?.SetValue(this, value, null);
        }

        /// <summary>
        ///     写入数据
        /// </summary>
        /// <param name="dataReader">数据读取器</param>
        public void WriteValue(IDataReader dataReader)
        {
            // Each column is handled inside its own try block, so a value that cannot be converted
            // only skips that column, and the remaining columns are still written.
            for (var i = 0; i < dataReader.FieldCount; i++)
            {
                try
                {
                    // Column names must match property names exactly in case; unmatched columns
                    // and DBNull values leave the property at its current value.
                    var info = GetType().GetProperty(dataReader.GetName(i));

                    if (info == null)
                    {
                        continue;
                    }

                    if (dataReader.GetValue(i) == DBNull.Value)
                    {
                        continue;
                    }

                    if (info.PropertyType.IsEnum)
                    {
                        // A string value is parsed as an enum member name, while a numeric value
                        // is converted with Enum.ToObject.
                        if (dataReader.GetValue(i).GetType().IsEquivalentTo(typeof(string)))
                        {
                            info.SetValue(this, Enum.Parse(info.PropertyType, dataReader.GetValue(i).ToString()));
                        }
                        else
                        {
                            info.SetValue(this, Enum.ToObject(info.PropertyType, dataReader.GetValue(i)), null);
                        }
                    }
                    else
                    {
                        if (info.PropertyType == typeof(bool))
                        {
                            info.SetValue(this, Convert.ToBoolean(dataReader.GetValue(i)), null);
                        }
                        else if (info.PropertyType == typeof(float))
                        {
                            info.SetValue(this, Convert.ToSingle(dataReader.GetValue(i)), null);
                        }
                        else if (info.PropertyType.IsGenericType && Nullable.GetUnderlyingType(info.PropertyType) == null)
                        {
                            if (info.PropertyType == typeof(List<string>))
                            {
                                // A comma-separated text such as "a,b" becomes the list ["a",
                                // "b"].
                                info.SetValue(this, dataReader.GetValue(i).ToString().Split(',').ToList());
                            }
                            else if (info.PropertyType == typeof(List<int>))
                            {
                                var integers = dataReader.GetValue(i).ToString();

                                // For example, "1,2,3" becomes [1, 2, 3] and a blank value becomes
                                // an empty list; a non-numeric element makes int.Parse throw, and
                                // the column is skipped.
                                info.SetValue(this,
                                              string.IsNullOrWhiteSpace(integers)
                                                  ? new List<int>()
                                                  : integers.Split(',').ToList().Select(int.Parse).ToList());
                            }
                            else if (info.PropertyType == typeof(List<float>))
                            {
                                var floats = dataReader.GetValue(i).ToString();

                                info.SetValue(this,
                                              string.IsNullOrWhiteSpace(floats)
                                                  ? new List<float>()
                                                  : floats.Split(',').ToList().Select(float.Parse).ToList());
                            }
                            else
                            {
                                info.SetValue(this, dataReader.GetValue(i).ToString().Split(',').ToList());
                            }
                        }
                        else if (info.PropertyType == typeof(Image))
                        {
                            // An Image-typed property is never set directly; the raw value goes to
                            // a property named after the column plus "Data", so a column named
                            // Logo fills LogoData, if that property exists.
                            var imageInfo = GetType().GetProperty(dataReader.GetName(i) + "Data");

                            imageInfo?.SetValue(this, dataReader.GetValue(i), null);
                        }
                        else
                        {
                            var value = dataReader.GetValue(i);

                            // Guid and DateTime values are stored as text when the target property
                            // is a string.
                            if ((value is System.Guid || value is DateTime) && info.PropertyType == typeof(string))
                            {
                                info.SetValue(this, Convert.ToString(value), null);
                            }
                            else if (info.PropertyType == typeof(int) && (value is long || value is decimal))
                            {
                                // Long and decimal values are narrowed for int properties;
                                // Convert.ToInt32 rounds decimals and throws on out-of-range
                                // values, which the catch below absorbs.
                                info.SetValue(this, Convert.ToInt32(value), null);
                            }
                            else
                            {
                                // All other values are assigned as they are, so their type must
                                // already match the property, or SetValue throws.
                                info.SetValue(this, value, null);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Failures are only written to the console, so the caller gets no sign of
                    // which columns were left unset.
                    Console.WriteLine(exception);
                }
            }
        }

        #endregion
    }
}
