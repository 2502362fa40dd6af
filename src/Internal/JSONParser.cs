/*
 * Parses JSON text into untyped values: objects become JsonObject, arrays JsonArray, strings
 * string, numbers double, true and false bool, and null DBNull.Value. Parse encodes the text as
 * UTF-16 into a memory stream, and ReadChar rebuilds one char from each byte pair. A single
 * pushed-back char lets the recursive readers look one char ahead. NextChar skips whitespace but
 * ReadJsonValue does not, so callers skip whitespace before each value. Every error goes through
 * ThrowException, which reports the offending char and its index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Dynamic;
using System.Text;
using System.Reflection;
using System.IO;

namespace FendaLin.Basic.Internal
{
  // A parser that will parse any valid JSON text without deserializing it into types.
  class JsonParser
  {
    /// <summary>
    /// Only these four chars count as whitespace, both between tokens and after the top-level
    /// object.
    /// </summary>
    const string WhiteSpace = " \t\n\r";

    int _currentChar;
    int _pushedBackChar;
    MemoryStream _stream;

    internal JsonParser()
    {
    }

    internal object Parse(string text)
    {
      // Reset so that a char left over from an earlier failed parse is not replayed.
      _pushedBackChar = -1;
      byte[] array = Encoding.Unicode.GetBytes(text);

      object value = null;
      using(MemoryStream stream = _stream = new MemoryStream(array))
      {
        // The top level must be an object, so text such as [1] or 42 is rejected here.
        if(NextChar() != '{')
          ThrowException("Expecting '{'.");
        value = ReadJsonObject();
        // Only whitespace may follow the closing brace; for example, {} x throws at the x.
        while(stream.Position < stream.Length)
          if(!WhiteSpace.Contains(ReadChar()))
            ThrowException("Expecting end of string.");
      }
      _stream = null;

      return value;
    }

    object ReadArray()
    {
      // Tracks the shared element type. It starts as the first value's type and drops to object
      // once a value of another type appears, so [1, 2] stays double while [1, "a"] becomes
      // object. An empty array keeps null.
      Type elementType = null;
      var values = new List<object>();

      var c = NextChar();
      if(c != ']')
      {
        PushBackChar(c);
        do
        {
          var value = ReadJsonValue();
          values.Add(value);
          if(elementType == null)
            elementType = value.GetType();
          else if(elementType != typeof(object) && value.GetType() != elementType)
            elementType = typeof(object);
          c = NextChar();
          if(c == ']')
            break;
          if(c != ',')
            ThrowException("Expecting ','.");

          // Skips whitespace before the next value, which ReadJsonValue would not do. A trailing
          // comma, as in [1,], reaches ReadJsonValue as ']' and throws.
          c = NextChar();
          PushBackChar(c);
        }
        while(true);
      }

      return new JsonArray(elementType, values);
    }

    char ReadChar()
    {
      if(_pushedBackChar != -1)
      {
        _currentChar = _pushedBackChar;
        _pushedBackChar = -1;
        return (char)_currentChar;
      }

      // Set to -1 first, so a failure during these reads is reported as end of string.
      _currentChar = -1;
      int a = _stream.ReadByte();
      if(a == -1)
        ThrowException("Unexpected end of string.");
      int b = _stream.ReadByte();
      if(b == -1)
        ThrowException("Unexpected end of string.");
      // Combines a little-endian byte pair from Encoding.Unicode; for example, bytes 0x41 and 0x00
      // give 'A'.
      _currentChar = a | (b << 8);

      return (char)_currentChar;
    }

    char ReadChar(char required)
    {
      char c = ReadChar();
      if(c != required)
        ThrowException($"Expecting '{required}'.");
      return c;
    }

    /// <summary>
    /// Matches the rest of a literal after its first char, for example "rue" after 't', and returns
    /// the given value.
    /// </summary>
    object ReadFixedString(string remainder, object value)
    {
      foreach(char c in remainder)
        ReadChar(c);
      return value;
    }

    char ReadFourHexDigit()
    {
      int value = 0;
      for(int i = 0; i < 4; ++i)
      {
        var c = ReadChar();
        int digit;
        if(c >= '0' && c <= '9')
          digit = c - '0';
        else if(c >= 'A' && c <= 'F')
          digit = (c - 'A') + 10;
        else if(c >= 'a' && c <= 'f')
          digit = (c - 'a') + 10;
        else
        {
          ThrowException("Expecting '0'-'9', 'a'-'f' or 'A'-'F'.");
          // Never reached, but C# definite assignment needs digit to be set, because the language
          // cannot tell that ThrowException always throws.
          digit = 0;
        }
        value <<= 4;
        value |= digit;
      }

      return (char)value;
    }

    double ReadNumber()
    {
      // Collects the number's text following JSON grammar and parses it at the end. For example,
      // -12.5e+3 is collected as "-12.5e+3" and gives -12500.
      var sb = new StringBuilder();

      var c = ReadChar();
      if(c == '-')
      {
        sb.Append(c);
        c = ReadChar();
      }

      // A leading zero ends the integer part. In 01 only the 0 is read, and the caller then throws
      // expecting ',' when it meets the 1.
      if(c == '0')
      {
        sb.Append(c);
        c = ReadChar();
      }
      else if(c >= '1' && c <= '9')
      {
        do
        {
          sb.Append(c);
          c = ReadChar();
        }
        while(c >= '0' && c <= '9');
      }
      else
        ThrowException("Expecting '1'-'9'.");

      if(c == '.')
      {
        sb.Append(c);
        c = ReadChar();
        if(c >= '0' && c <= '9')
        {
          do
          {
            sb.Append(c);
            c = ReadChar();
          }
          while(c >= '0' && c <= '9');
        }
        else
          ThrowException("Expecting '0'-'9'.");
      }

      if(c == 'e' || c == 'E')
      {
        sb.Append(c);
        c = ReadChar();
        if(c == '-' || c == '+')
        {
          sb.Append(c);
          c = ReadChar();
        }
        if(c >= '0' && c <= '9')
        {
          do
          {
            sb.Append(c);
            c = ReadChar();
          }
          while(c >= '0' && c <= '9');
        }
        else
          ThrowException("Expecting '-', '+' or '0'-'9'.");
      }

      // The char after the number belongs to the caller, so it is pushed back. This also means a
      // number always needs a following char in the stream.
      PushBackChar(c);

      // Invariant culture keeps '.' as the decimal point whatever the thread's culture is.
      return double.Parse(sb.ToString(), CultureInfo.InvariantCulture);
    }

    object ReadJsonObject()
    {
      var values = new Dictionary<string, object>();

      var c = NextChar();
      if(c != '}')
      {
        do
        {
          if(c != '"')
            ThrowException("Expecting '\"'.");

          // The opening quote has already been consumed, so ReadString starts inside the name.
          string name = ReadString();

          c = NextChar();
          if(c != ':')
            ThrowException("Expecting ':'.");

          c = NextChar();
          PushBackChar(c);

          object value = ReadJsonValue();

          // Dictionary.Add throws ArgumentException on a repeated name, so {"a":1,"a":2} fails.
          values.Add(name, value);

          c = NextChar();
          if(c == '}')
            break;
          if(c != ',')
            ThrowException("Expecting ','.");

          // After a comma the loop requires a quote, so a trailing comma, as in {"a":1,}, throws.
          c = NextChar();
        }
        while(true);
      }

      // Empty objects all share JsonObject.Empty rather than getting a new instance.
      return values.Count > 0 ? new JsonObject(values) : JsonObject.Empty;
    }

    string ReadString()
    {
      var sb = new StringBuilder();
      do
      {
        var c = ReadChar();
        // The opening quote was consumed by the caller. Chars other than the quote and backslash
        // are copied as they are.
        if(c == '"')
          break;
        if(c == '\\')
        {
          c = ReadChar();
          switch(c)
          {
            case '"':  sb.Append('"'); continue;
            case '\\': sb.Append('\\'); continue;
            case '/': sb.Append('/'); continue;
            case 'b': sb.Append('\b'); continue;
            case 'f': sb.Append('\f'); continue;
            case 'n': sb.Append('\n'); continue;
            case 'r': sb.Append('\r'); continue;
            case 't': sb.Append('\t'); continue;
            case 'u': sb.Append(ReadFourHexDigit()); continue;
            default:  ThrowException("Expecting a valid escape sequence."); continue;
          }
        }

        sb.Append(c);
      }
      while(true);

      return sb.ToString();
    }

    object ReadJsonValue()
    {
      char c = ReadChar();
      switch(c)
      {
        case '[': return ReadArray();
        case '{': return ReadJsonObject();
        case '"': return ReadString();
        case 'f': return ReadFixedString("alse", false);
        // JSON null becomes DBNull.Value, so a parsed value is never null and ReadArray can call
        // GetType on each one.
        case 'n': return ReadFixedString("ull", DBNull.Value);
        case 't': return ReadFixedString("rue", true);
      }
      if(c == '-' || c >= '0' && c <= '9')
      {
        PushBackChar(c);
        return ReadNumber();
      }

      ThrowException("Expecting '[', '{', '\"', 'f', 'n', 't', '-' or '0'-'9'.");

      return null;
    }

    char NextChar()
    {
      char c;
      do
        c = ReadChar();
      while(WhiteSpace.Contains(c));
      return c;
    }

    void ThrowException(string message)
    {
      // Turns the byte position into a char count, rounding up. When a char was read, one is
      // subtracted so the position is that char's zero-based index; after reading the first char,
      // Position is 2 and (2+1)/2-1 gives 0.
      long position = (_stream.Position + 1) / 2;
      string name = "";
      if(_currentChar == -1)
        name = "end of string ";
      else
      {
        --position;
        name = $"'{(char)_currentChar}' ";
      }

      throw new Exception($"Invalid JSON {name}at {position}. {message}");
    }

    void PushBackChar(char c)
    {
      // Only one char can be pushed back; a second push overwrites the first.
      _pushedBackChar = c;
    }
  }

  /// <summary>
  /// Wraps a parsed array as a dynamic object. It answers conversions, indexing and member access
  /// by working on the backing object[] through System.Array members.
  /// </summary>
  class JsonArray : DynamicObject
  {
    public JsonArray(Type type, List<object> values)
    {
      _type = type;
      _values = values.ToArray();
    }

    public override IEnumerable<string> GetDynamicMemberNames()
    {
      return typeof(Array).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Select(pi => pi.Name);
    }

    public override bool TryConvert(ConvertBinder binder, out object result)
    {
      var targetType = binder.ReturnType;

      // Any conversion to bool yields true, whatever the contents.
      if(targetType == typeof(bool))
      {
        result = true;
        return true;
      }

      // Typed array conversions succeed only when every element had the same type, as recorded in
      // _type. A mixed array converts only to object[] or IEnumerable.
      if(_type == typeof(DBNull))
      {
        if(targetType == typeof(DBNull[]))
        {
          result = _values.Select(value => (DBNull)value).ToArray();
          return true;
        }
        if(targetType == typeof(IEnumerable<DBNull>))
        {
          result = _values.Select(value => (DBNull)value).ToArray();
          return true;
        }
      }

      if(_type == typeof(bool))
      {
        if(targetType == typeof(bool[]))
        {
          result = _values.Select(value => (bool)value).ToArray();
          return true;
        }
        if(targetType == typeof(IEnumerable<bool>))
        {
          result = _values.Select(value => (bool)value).ToArray();
          return true;
        }
      }

      if(_type == typeof(double))
      {
        if(targetType == typeof(double[]))
        {
          result = _values.Select(value => (double)value).ToArray();
          return true;
        }
        if(targetType == typeof(IEnumerable<double>))
        {
          result = _values.Select(value => (double)value).ToArray();
          return true;
        }
      }

      if(_type == typeof(double))
      {
        // Convert.ToInt32 rounds to the nearest integer with halves going to even, so [2.5, 3.5]
        // becomes {2, 4}. Values outside the int range throw OverflowException.
        if(targetType == typeof(int[]))
        {
          result = _values.Select(value => Convert.ToInt32(value)).ToArray();
          return true;
        }
        if(targetType == typeof(IEnumerable<int>))
        {
          result = _values.Select(value => Convert.ToInt32(value)).ToArray();
          return true;
        }
      }

      if(_type == typeof(string))
      {
        if(targetType == typeof(string[]))
        {
          result = _values.Select(value => (string)value).ToArray();
          return true;
        }
        if(targetType == typeof(IEnumerable<string>))
        {
          result = _values.Select(value => (string)value).ToArray();
          return true;
        }
      }

      if(targetType == typeof(object[]) || targetType == typeof(IEnumerable))
      {
        // Returns the backing array itself, so changes made through it show up in later access to
        // this JsonArray.
        result = _values;
        return true;
      }

      return base.TryConvert(binder, out result);
    }

    public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
    {
      if(indexes.Length == 1)
      {
        // The single index is unboxed straight to int, so it must be a boxed int. An out-of-range
        // index throws IndexOutOfRangeException.
        result = JsonUndefined.IntIfPossible(_values[(int)indexes[0]]);
        return true;
      }

      return base.TryGetIndex(binder, indexes, out result);
    }

    public override bool TryGetMember(GetMemberBinder binder, out object result)
    {
      var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase;

      // Names are matched case-insensitively against System.Array's public instance members, so
      // arr.length reads Array.Length.
      var fieldInfo = typeof(Array).GetField(binder.Name, flags);
      if(fieldInfo != null)
      {
        result = JsonUndefined.IntIfPossible(fieldInfo.GetValue(_values));
        return true;
      }

      var propInfo = typeof(Array).GetProperty(binder.Name, flags);
      if(propInfo != null)
      {
        result = JsonUndefined.IntIfPossible(propInfo.GetValue(_values, null));
        return true;
      }

      return base.TryGetMember(binder, out result);
    }

    public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
    {
      var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase;

      // Calls the Array method of that name on the backing array with the given arguments.
      var mi = typeof(Array).GetMethod(binder.Name, flags);
      if(mi != null)
      {
        result = JsonUndefined.IntIfPossible(mi.Invoke(_values, args));
        return true;
      }

      return base.TryInvokeMember(binder, args, out result);
    }

    private Type _type;
    private object[] _values;
  }
}
