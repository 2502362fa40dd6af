/*
 * Checks how Error reads a COMException or a plain exception into Number, scode, Description,
 * File, Line and Text.
 */
using System.Runtime.InteropServices;
using Xunit;

namespace FendaLin.Basic.Tests
{
    public class ErrorTests
    {
        [Fact]
        public void FromComException_ShedsTheCustomBitAndPrefixesTheNumber()
        {
            var error = new Error(new COMException("Type mismatch.", unchecked((int)0x800A000D)));

            // 13 is the low word 0x000D of the HRESULT, and Text puts it in parentheses before the
            // description.
            Assert.Equal(13, error.Number);
            Assert.Equal(unchecked((int)0x800A000D), error.scode);
            Assert.Equal("Type mismatch.", error.Description);
            Assert.Equal("(13) Type mismatch.", error.Text);
        }

        [Fact]
        public void FromComException_ReadsTheTrailingLocation()
        {
            // The trailing "[file|proc#line]" after the line break becomes File and Line and is
            // removed from Text.
            var error = new Error(new COMException("Bad call.\r\n[Macro1.bas|Main#7]", unchecked((int)0x800A0005)));

            Assert.Equal("Macro1.bas", error.File);
            Assert.Equal(7, error.Line);
            Assert.Equal("Bad call.", error.Text);
        }

        [Fact]
        public void FromComException_MessageEndingInLineBreak()
        {
            // Without a location, Line stays 0, and the full HRESULT is printed in hex in place of
            // a short number.
            var error = new Error(new COMException("Failed.\r\n", unchecked((int)0x80070005)));

            Assert.Equal(0, error.Line);
            Assert.Equal("(0x80070005) Failed.\r\n", error.Text);
        }

        [Fact]
        public void FromPlainException_KeepsItAsInnerException()
        {
            var inner = new InvalidOperationException("Nope.");
            var error = new Error(inner);

            Assert.Same(inner, error.InnerException);
            Assert.Equal("Nope.", error.Text);
            Assert.Equal(0, error.Number);
        }
    }
}
