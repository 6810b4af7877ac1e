/*
 * Tests the syneTia entity base classes through two nested subclasses: Record, derived from
 * BaseDataEntity, and Described, derived from BaseData. The tests cover JSON parsing into a
 * BaseDataEntity and CheckData's validation of a name-to-value dictionary. They also cover the
 * IDataReader constructor, which copies a row's columns into same-named properties, SetException's
 * rules for the Exception flag, the cached time and date stamps, and reaching properties by name.
 * Record's properties mainly exist to receive one column each, so each property's type decides
 * which conversion is exercised. Each test builds its own Record, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using syneTia;
using Xunit;

namespace Tests
{
    // The entities of syneTia.
    public class EntityTests
    {
        public class Record : BaseDataEntity
        {
            public Record()
            {
            }

            /// <summary>
            /// Hands the reader to the base constructor, which fills properties from the current
            /// row, so the reader must already be positioned by Read().
            /// </summary>
            public Record(IDataReader dataReader) : base(dataReader)
            {
            }

            public DayOfWeek Day { get; set; }
            public DayOfWeek NumberedDay { get; set; }
            public bool Active { get; set; }
            public float Ratio { get; set; }
            public List<string> Names { get; set; }
            public List<int> Ids { get; set; }
            /// <summary>
            /// Fed a blank string, from which an empty list is expected.
            /// </summary>
            public List<int> NoIds { get; set; }
            /// <summary>
            /// Fed "1,x"; the item that cannot be parsed leaves this property null rather than
            /// holding a partial list.
            /// </summary>
            public List<int> BadIds { get; set; }
            public List<float> Weights { get; set; }
            public string Key { get; set; }
            public string When { get; set; }
            public int Count { get; set; }
            public int Rounded { get; set; }
            public int? Maybe { get; set; }
            /// <summary>
            /// The initializer runs before the base constructor copies the row, so "kept" surviving
            /// shows that the DBNull column was skipped.
            /// </summary>
            public string Missing { get; set; } = "kept";
            /// <summary>
            /// Fed a byte array, which is not turned into an Image, so this property stays null.
            /// </summary>
            public Image Logo { get; set; }
            /// <summary>
            /// No column has this name, yet the test expects the Logo column's byte array to arrive
            /// here as the same reference.
            /// </summary>
            public object LogoData { get; set; }

            /// <summary>
            /// The Description attribute supplies the display name that GetPropertyDictionary
            /// reports for Title.
            /// </summary>
            [Description("名称")]
            public string Title { get; set; }
        }

        public class Described : BaseData
        {
            public string a = "1";
            public string b;

            public string Describe(bool containNull, bool containTypeName)
            {
                // Exposes the protected GetDescription to the test; the public fields a and b are
                // what it lists.
                return GetDescription(this, containNull, containTypeName);
            }
        }

        [Fact]
        public void GetEntityByJsonReadsTheNamedFieldsAndReportsBadJson()
        {
            // "id" and "totalCount" fill Id and TotalCount despite the lower-case first letter,
            // and Exception stays false on success.
            var entity = BaseDataEntity.GetEntityByJson("{\"id\":3,\"totalCount\":7,\"Token\":\"t\"}");
            Assert.Equal(new object[] { 3, 7, "t", false }, new object[] { entity.Id, entity.TotalCount, entity.Token, entity.Exception });

            var blank = BaseDataEntity.GetEntityByJson(" ");
            Assert.True(blank.Exception);
            Assert.Contains("Json不能为空！", blank.ExceptionMessage);
            // Truncated JSON also comes back as an entity with Exception set, not as a thrown
            // exception.
            Assert.True(BaseDataEntity.GetEntityByJson("{\"id\":").Exception);
        }

        /// <summary>
        /// Every failing case is expected to give ErrorCode 24 with Exception set, and only the
        /// message differs, so the helper returns just the message.
        /// </summary>
        private static string Check(Dictionary<string, object> values)
        {
            var record = new Record();
            Assert.False(record.CheckData(values));
            Assert.Equal(24, record.ErrorCode);
            Assert.True(record.Exception);
            return record.ExceptionMessage;
        }

        [Fact]
        public void CheckDataStopsAtTheFirstMissingValue()
        {
            // Every value here counts as present. That includes 0f for a float, although a short 0
            // fails below, and a Dictionary, a type with no rule of its own.
            Assert.True(new Record().CheckData(new Dictionary<string, object>
            {
                { "Name", "a" }, { "Count", 1 }, { "Big", 1L }, { "Ratio", 0f }, { "Ids", new List<int> { 1 } },
                { "Names", new List<string> { "x" } }, { "Other", new Dictionary<int, int>() }
            }));
            Assert.Equal("请输入Name！", Check(new Dictionary<string, object> { { "Name", null } }));
            Assert.Equal("请输入Name！", Check(new Dictionary<string, object> { { "Name", " " } }));
            // Font comes first in the dictionary, so its message is the one returned and Name is
            // never reached. A short 0 counts as missing and gets the other message wording.
            Assert.Equal("请选择Font！", Check(new Dictionary<string, object> { { "Font", (short)0 }, { "Name", null } }));
            // -1 counts as missing for a long, while the 1L above passed.
            Assert.Equal("请选择Big！", Check(new Dictionary<string, object> { { "Big", -1L } }));
            Assert.Equal("请输入Ids！", Check(new Dictionary<string, object> { { "Ids", new List<int>() } }));
            Assert.Equal("请输入Names！", Check(new Dictionary<string, object> { { "Names", new List<string>() } }));
            // A bool gets the type message rather than a missing-value message.
            Assert.Equal("Flag日期类型不符合要求！", Check(new Dictionary<string, object> { { "Flag", true } }));

            var failed = new Record();
            failed.SetException("earlier");
            // An entity already in error fails CheckData at once, even for an empty dictionary,
            // and keeps its earlier message.
            Assert.False(failed.CheckData(new Dictionary<string, object>()));
            Assert.Equal("earlier", failed.ExceptionMessage);
        }

        [Fact]
        public void WriteValueConvertsEachColumnAndSkipsWhatItCannot()
        {
            var table = new DataTable();
            var key = Guid.NewGuid();
            var logo = new byte[] { 1, 2 };
            var row = new Dictionary<string, object>
            {
                { "Day", "Friday" }, { "NumberedDay", 2 }, { "Active", 1 }, { "Ratio", 0.5 }, { "Names", "a,b" },
                { "Ids", "1,2,3" }, { "NoIds", " " }, { "BadIds", "1,x" }, { "Weights", "0.5,2" }, { "Key", key },
                { "When", new DateTime(2026, 1, 2) }, { "Count", 5L }, { "Rounded", 2.6m }, { "Missing", DBNull.Value },
                { "Maybe", 4 },
                { "Logo", logo }, { "Unknown", "x" }, { "Title", "t" }
            };
            foreach (var pair in row)
            {
                // Each column takes its value's runtime type, so the reader hands back those CLR
                // types; DBNull carries no useful type, so that column is declared as string.
                table.Columns.Add(pair.Key, pair.Value is DBNull ? typeof(string) : pair.Value.GetType());
            }
            // Values enumerates in the same order as the pairs, so each value lands in the column
            // added for it.
            table.Rows.Add(new List<object>(row.Values).ToArray());
            var reader = table.CreateDataReader();
            Assert.True(reader.Read());

            // The expected conversions are: "Friday" parsed by name, 2 turned into Tuesday since
            // Sunday is 0, 1 into true, and decimal 2.6 rounded to 3. Long 5 becomes an int, Guid
            // and DateTime become their ToString text, and the Unknown column matches no property
            // and is ignored.
            var record = new Record(reader);
            Assert.Equal(DayOfWeek.Friday, record.Day);
            Assert.Equal(DayOfWeek.Tuesday, record.NumberedDay);
            Assert.True(record.Active);
            Assert.Equal(0.5f, record.Ratio);
            Assert.Equal(new[] { "a", "b" }, record.Names);
            Assert.Equal(new[] { 1, 2, 3 }, record.Ids);
            Assert.Empty(record.NoIds);
            Assert.Null(record.BadIds);
            Assert.Equal(new[] { 0.5f, 2f }, record.Weights);
            Assert.Equal(key.ToString(), record.Key);
            Assert.Equal(new DateTime(2026, 1, 2).ToString(), record.When);
            Assert.Equal(5, record.Count);
            Assert.Equal(3, record.Rounded);
            Assert.Equal("kept", record.Missing);
            Assert.Equal(4, record.Maybe);
            Assert.Null(record.Logo);
            Assert.Same(logo, record.LogoData);
            Assert.Equal("t", record.Title);
        }

        [Fact]
        public void SetExceptionTakesItsFlagFromMessageOrCode()
        {
            var record = new Record();
            // The one-argument form sets the flag from whether the message is blank, and " "
            // counts as blank.
            record.SetException("failed");
            Assert.True(record.Exception);
            record.SetException(" ");
            Assert.False(record.Exception);

            // With a string code, the flag follows the code: a blank code gives false even though
            // the message "failed" is still stored.
            record.SetException("E1", "failed");
            Assert.True(record.Exception);
            record.SetException(" ", "failed");
            Assert.False(record.Exception);
            Assert.Equal("failed", record.ExceptionMessage);

            // With an int code, the flag follows the message instead: code 5 with "" gives false,
            // and code 6 with text gives true. ErrorCode is stored either way.
            record.SetException(5, "");
            Assert.Equal(5, record.ErrorCode);
            Assert.False(record.Exception);
            record.SetException(6, "failed");
            Assert.True(record.Exception);

            // BaseExceptionDict maps an exception code to its entity and accepts collection
            // initializer syntax.
            var dict = new BaseExceptionDict { { "E1", new BaseExceptionEntity { ExceptionCode = "E1", ExceptionMessage = "failed" } } };
            Assert.Equal("failed", dict["E1"].ExceptionMessage);
        }

        [Fact]
        public void StampsAreTakenOnceAndRefreshed()
        {
            var record = new Record();
            var today = DateTime.Now.ToString("yyyyMMdd");
            // TimeStamp is 17 characters beginning with today's yyyyMMdd. Reading it again 5 ms
            // later gives the same value, so it is taken once and then kept.
            var stamp = record.TimeStamp;
            Assert.Equal(17, stamp.Length);
            Assert.StartsWith(today, stamp);
            System.Threading.Thread.Sleep(5);
            Assert.Equal(stamp, record.TimeStamp);

            record.TimeStamp = "20250102030405006";
            // AutoSetDateStamp takes the first eight characters of the existing TimeStamp, so
            // "20250102030405006" gives "20250102". GetCurrentDateStamp then replaces that with
            // today's date.
            record.AutoSetDateStamp();
            Assert.Equal("20250102", record.DateStamp);
            record.GetCurrentDateStamp();
            Assert.Equal(today, record.DateStamp);

            record.DateStamp = null;
            // RefreshCurrentDateTimeStamp takes both stamps again, so the nulled DateStamp is
            // filled and TimeStamp gets today's date.
            record.RefreshCurrentDateTimeStamp();
            Assert.StartsWith(today, record.TimeStamp);
            Assert.Equal(today, record.DateStamp);
        }

        [Fact]
        public void PropertiesAreListedAndReachedByName()
        {
            var record = new Record();
            // Only properties with a Description attribute are listed, as name to description;
            // TimeStamp's entry comes from the base class.
            Assert.Equal(new Dictionary<string, string> { { "Title", "名称" }, { "TimeStamp", "时间戳" } }, record.GetPropertyDictionary());

            record.SetPropertyValue("Title", "t");
            // An unknown name is ignored on set and gives null on get.
            record.SetPropertyValue("Nothing", "x");
            Assert.Equal("t", record.GetPropertyValue("Title"));
            Assert.Null(record.GetPropertyValue("Nothing"));
            // A string for an int property is not converted, so the reflection setter's
            // ArgumentException comes through.
            Assert.Throws<ArgumentException>(() => record.SetPropertyValue("Count", "1"));

            var described = new Described();
            // Each field is written as " name:value". With containNull the null b still appears as
            // "b:", and containTypeName adds the "Class:Described, Content={" prefix.
            Assert.Equal(" a:1 b:", described.Describe(true, false));
            Assert.StartsWith("Class:Described, Content={ a:1", described.Describe(false, true));
        }
    }
}
