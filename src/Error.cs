using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using FendaLin.Basic.Classic;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// Manages error information.
    /// </summary>
    [ComVisible(true)]
    public class Error : IError
    {
        private int _helpContext_ = 0;
        private int _line_ = 0;
        private string? _lineText_;
        private int _number_ = 0;
        private Exception? _innerException_;
        private string? _description_ = "";
        private string? _message_ = "";
        private string? _file_ = "";
        private string? _helpFile_ = "";
        private string? _source_ = "";
        private int _offset_ = -1;
        private int _code_ = unchecked((int)0x80004005);

        internal Error(IScriptHost target)
        {
            _description_ = (string?)target.GetProperty(PropCode.ErrorText);
            // Empty error text means no error: the remaining fields keep their defaults, including
            // an offset of -1.
            if (string.IsNullOrEmpty(_description_))
                return;

            _message_ = _description_;
            _file_ = (string?)target.GetProperty(PropCode.ErrorFile);
            _helpFile_ = (string?)target.GetProperty(PropCode.ErrorHelpFile);
            _helpContext_ = (int)target.GetProperty(PropCode.ErrorHelpContext);
            _source_ = (string?)target.GetProperty(PropCode.ErrorSource);
            _line_ = (int)target.GetProperty(PropCode.ErrorLine);
            _lineText_ = (string?)target.GetProperty(PropCode.ErrorLineText);
            // The host's offset is one-based; stored zero-based, so a host value of 1 becomes 0,
            // and 0 becomes -1, meaning no offset.
            _offset_ = (int)target.GetProperty(PropCode.ErrorOffset) - 1;
            _code_ = (int)target.GetProperty(PropCode.ErrorNumber);
            int code = _code_;
            // Facility words 0x8004 and 0x800A are reduced to their low 16 bits. For example,
            // 0x800A000B becomes 11.
            var customErrorBit = (code >> 16) & 0xffff;
            switch (customErrorBit)
            {
                case 0x8004:
                case 0x800a:
                    code &= 65535; // Shed custom error bit
                    break;
            }

            // A code that fits in 16 bits is stored unsigned; any other code is kept as the full
            // value.
            if ((code & 65535) == code)
                _number_ = (ushort)code;
            else
                _number_ = code;
            _innerException_ = (Exception?)target.GetProperty(PropCode.ErrorInnerException);
        }

        internal Error(Exception e, Exception? innerException = null)
        {
            _innerException_ = innerException ?? e;

            COMException? ce = null;
            Exception? detailed = null;
            // The walk stops at the first COMException, or at a message holding the "\r\n["
            // location marker, whichever comes first in the inner chain.
            for (Exception? current = e; current != null; current = current.InnerException)
            {
                ce = current as COMException;
                if (ce != null)
                {
                    detailed = current;
                    break;
                }

                if (current.Message.Contains("\r\n["))
                {
                    detailed = current;
                    break;
                }
            }

            _description_ = e.Message;
            _message_ = e.Message;
            if (detailed != null)
            {
                _message_ = detailed.Message;
                if (_message_ == null)
                    _message_ = "Unknown error.";
                _source_ = detailed.Source;
                _helpFile_ = detailed.HelpLink;
                // A help link in the form file#context is split in two; one whose text after '#'
                // is not a number, such as a URL fragment, stays whole.
                int i = _helpFile_ != null ? _helpFile_.IndexOf('#') : -1;
                if (i != -1 && int.TryParse(_helpFile_.Substring(i + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out _helpContext_))
                {
                    _helpFile_ = _helpFile_.Substring(0, i);
                }
                _code_ = ce != null ? ce.ErrorCode : Marshal.GetHRForException(detailed);
                int code = _code_;
                int customErrorBit = (code >> 16) & 0xffff;
                switch (customErrorBit)
                {
                    case 0x8004:
                    case 0x800a:
                        code &= 65535; // Shed custom error bit
                        break;
                }

                // Unlike the host constructor, a code that does not fit in 16 bits leaves the
                // number at 0.
                if ((code & 65535) == code)
                    _number_ = (ushort)code;
                i = _message_.LastIndexOf("\r\n[", StringComparison.Ordinal);
                if (i != -1)
                {
                    if (i + 2 < _message_.Length && _message_[i + 1] == '\n' && _message_[i + 2] == '[')
                    {
                        // This parses a trailing location of the form "desc\r\n[file|...#line]".
                        // Only a non-zero line sets file and line text and returns early.
                        string msg = _message_.Substring(i + 3);
                        string desc = _message_.Substring(0, i);
                        i = msg.IndexOf('|');
                        if (i != -1)
                        {
                            string? file = msg.Substring(0, i);
                            msg = msg.Substring(i + 1);
                            i = msg.IndexOf('#');
                            if (i != -1)
                            {
                                msg = msg.Substring(i + 1);
                                i = msg.IndexOf(']');
                                if (i != -1)
                                {
                                    string text = msg.Substring(0, i).Trim();
                                    _line_ = int.Parse(text, CultureInfo.InvariantCulture);
                                    if (_line_ != 0)
                                    {
                                        _file_ = file;
                                        _description_ = desc;
                                        return;
                                    }
                                }
                            } // if (i != -1)
                        } // if (i != -1)
                    } // if (_message_[i + 1] == '\n' && _message_[i + 2] == '[')
                } // if (i != -1)

                // Without a usable location, the text becomes "(code) message". For example, code
                // 11 gives "(11) msg" and an unreduced 0x80070005 gives "(0x80070005) msg".
                var sb = new StringBuilder();
                sb.Append('(');
                if ((code & 65535) == code)
                    sb.Append(code);
                else
                    sb.AppendFormat(NumberFormatInfo.InvariantInfo, "0x{0:x8}", code);
                sb.Append(") ");
                sb.Append(_message_);
                _description_ = sb.ToString();
            } // if (detailed != null)
        }

        /// <summary>
        /// Gets a description of the last error.
        /// </summary>
        public string? Description { get { return _message_; } }
        /// <summary>
        /// Gets a <see cref="ErrorException"/> object thas can be thrown for the last error.
        /// </summary>
        public ErrorException Exception { get { return new ErrorException(this, InnerException); } }
        /// <summary>
        /// Gets the help file for the last error of a program.
        /// </summary>
        public string? HelpFile { get { return _helpFile_; } }
        /// <summary>
        /// Gets the help context ID for the last error of a program.
        /// </summary>
        public int HelpContext { get { return _helpContext_; } }
        /// <summary>
        /// Gets the source script that caused the last error.
        /// </summary>
        public string? File { get { return _file_; } }
        /// <summary>
        /// Gets the original exception that caused the last error.
        /// </summary>
        public Exception? InnerException { get { return _innerException_; } }
        /// <summary>
        /// Gets the line number the last error occurred on.
        /// </summary>
        public int Line { get { return _line_; } }
        /// <summary>
        /// Gets the error number of the last error.
        /// </summary>
        public int Number { get { return _number_; } }
        /// <summary>
        /// Gets the character offset from beginning of line of the last error.
        /// </summary>
        public int Offset { get { return _offset_; } }
        /// <summary>
        /// Gets the COM SCODE of the last error.
        /// </summary>
        public int scode { get { return _code_; } }
        /// <summary>
        /// Gets the name of the object or application that caused the last error.
        /// </summary>
        public string? Source { get { return _source_; } }
        /// <summary>
        /// Gets the error text of the last error.
        /// </summary>
        public string? Text { get { return _description_; } }
        /// <summary>
        /// Gets the 16-bit error code of the last error.
        /// </summary>
        public int wCode { get { return _number_; } }

        /// <summary>
        /// Gets the COM interface pointer of the original exception that caused the last error.
        /// </summary>
        /// <returns>A COM interface pointer.</returns>
        public IntPtr InnerException2 { get { return NativeHelpers.GetInterfacePointer(_innerException_); } }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current error.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(_message_);
            sb.Append(" [");
            sb.Append(_file_);
            sb.Append("#");
            sb.Append(_line_);
            sb.Append("]");
            // A negative offset means no column is known, so the whole line text is appended.
            // Otherwise a marker is inserted at the offset, clamped to the line length.
            if (_offset_ < 0)
            {
                sb.Append(' ');
                sb.Append(_lineText_);
            }
            else
            {
                sb.Append("@");
                sb.Append(_offset_);
                if (!string.IsNullOrEmpty(_lineText_))
                {
                    sb.Append(' ');
                    int i = Math.Min(_offset_, _lineText_.Length);
                    sb.Append(_lineText_.Insert(i, "<here>"));
                }
            }

            return sb.ToString();
        }

    } // public class Error : IError
} // namespace FendaLin.Basic
