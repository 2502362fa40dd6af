/*
 * Checks Util.ParseJson through dynamic access: nested values, typed arrays, missing members,
 * array member names and error messages.
 */
using FendaLin.Basic;
using Xunit;

namespace FendaLin.Basic.Tests
{
    public class JsonTests
    {
        [Fact]
        public void ParseJson_ReadsNestedValuesThroughDynamic()
        {
            // Leading spaces and tabs and the trailing line break are accepted around the object.
            dynamic json = Util.ParseJson(" \t{\"name\": \"abc\", \"count\": 3, \"ratio\": 2.5, \"on\": true, \"off\": false, \"none\": null, "
                + "\"list\": [1, 2, 3], \"inner\": {\"tags\": [\"a\", \"b\"]}}\r\n");

            Assert.Equal("abc", (string)json.name);
            Assert.Equal(3, (int)json.count);
            Assert.Equal(2.5, (double)json.ratio);
            Assert.True((bool)json.on);
            Assert.False((bool)json.off);
            // JSON null comes back as DBNull.Value, not as a C# null.
            Assert.Equal(DBNull.Value, (DBNull)json.none);
            Assert.Equal(2, (int)json.list[1]);
            Assert.Equal(3, (int)json.list.Length);
            Assert.Equal(new[] { 1, 2, 3 }, (int[])json.list);
            Assert.Equal(new[] { "a", "b" }, (string[])json.inner.tags);
        }

        [Fact]
        public void MissingMember_ReadsAsTypedEmptyValue()
        {
            dynamic json = Util.ParseJson("{\"a\": 1}");

            // A missing member, and any member read through it, converts to the target type's
            // empty value: 0, "" or false.
            double d = json.missing;
            int i = json.missing.deeper;
            string s = json.missing;
            bool b = json.missing;

            Assert.Equal(0.0, d);
            Assert.Equal(0, i);
            Assert.Equal("", s);
            Assert.False(b);
            // Calling a missing member as a method throws instead.
            Assert.Throws<MissingMemberException>(() => json.missing(true));
        }

        [Fact]
        public void ArrayMemberNames_AreTheArrayProperties_EvenWhenEmpty()
        {
            dynamic json = Util.ParseJson("{\"empty\": [], \"list\": [\"x\"]}");

            var empty = (System.Dynamic.DynamicObject)json.empty;
            var list = (System.Dynamic.DynamicObject)json.list;

            // Even an empty array exposes Length, with the same member names as a filled one.
            Assert.Contains("Length", empty.GetDynamicMemberNames());
            Assert.Equal(empty.GetDynamicMemberNames(), list.GetDynamicMemberNames());
            Assert.Equal(0, (int)json.empty.Length);
        }

        [Fact]
        public void MalformedText_ThrowsWithPositionAndExpectation()
        {
            var ex = Assert.Throws<Exception>(() => Util.ParseJson("{\"a\": }"));
            // The position is zero-based: in {"a": } the '}' is the seventh character, index 6.
            Assert.StartsWith("Invalid JSON '}' at 6.", ex.Message);

            ex = Assert.Throws<Exception>(() => Util.ParseJson("{\"a\": 1"));
            Assert.StartsWith("Invalid JSON end of string", ex.Message);
        }
    }
}
