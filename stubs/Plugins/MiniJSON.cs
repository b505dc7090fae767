// Stand-in for the small MiniJSON parser: JSON text to and from Dictionary<string, object>, List<object>, string, long, double, bool and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        /// Parses JSON text; gives null for null or malformed text.
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                var parser = new Parser(json);
                object value = parser.ParseValue();
                parser.SkipSpace();
                // Any text left after the value gives null here. MiniJSON returns the first value
                // and ignores whatever follows it.
                return parser.AtEnd ? value : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            var sb = new StringBuilder();
            Write(sb, obj);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object obj)
        {
            switch (obj)
            {
                case null:
                    sb.Append("null");
                    break;
                case string s:
                    WriteString(sb, s);
                    break;
                case bool b:
                    sb.Append(b ? "true" : "false");
                    break;
                case IDictionary dict:
                    string comma = "";
                    sb.Append('{');
                    foreach (DictionaryEntry e in dict)
                    {
                        sb.Append(comma);
                        comma = ",";
                        WriteString(sb, e.Key.ToString());
                        sb.Append(':');
                        Write(sb, e.Value);
                    }
                    sb.Append('}');
                    break;
                case IList list:
                    sb.Append('[');
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0)
                            sb.Append(',');
                        Write(sb, list[i]);
                    }
                    sb.Append(']');
                    break;
                case IConvertible n when !(obj is Enum) && n.GetTypeCode() >= TypeCode.SByte && n.GetTypeCode() <= TypeCode.Decimal:
                    sb.Append(n.ToString(CultureInfo.InvariantCulture));
                    break;
                default:
                    WriteString(sb, obj.ToString());
                    break;
            }
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                int escape = "\"\\\b\f\n\r\t".IndexOf(c);
                if (escape >= 0)
                    sb.Append('\\').Append("\"\\bfnrt"[escape]);
                else if (c < ' ')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            sb.Append('"');
        }

        // A recursive-descent reader of the JSON grammar; any mistake throws.
        class Parser
        {
            readonly string text;
            int pos;

            public Parser(string text)
            {
                this.text = text;
            }

            public bool AtEnd => pos >= text.Length;

            public void SkipSpace()
            {
                while (!AtEnd && char.IsWhiteSpace(text[pos]))
                    pos++;
            }

            char Next()
            {
                if (AtEnd)
                    throw new FormatException("unexpected end");
                return text[pos++];
            }

            // Skips space, then takes c if it comes next.
            bool Take(char c)
            {
                SkipSpace();
                if (AtEnd || text[pos] != c)
                    return false;
                pos++;
                return true;
            }

            object Word(string word, object value)
            {
                if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
                    throw new FormatException("expected " + word);
                pos += word.Length;
                return value;
            }

            public object ParseValue()
            {
                SkipSpace();
                char c = AtEnd ? '\0' : text[pos];
                switch (c)
                {
                    case '{': return ParseObject();
                    case '[': return ParseArray();
                    case '"': return ParseString();
                    case 't': return Word("true", true);
                    case 'f': return Word("false", false);
                    case 'n': return Word("null", null);
                }
                if (c == '-' || (c >= '0' && c <= '9'))
                    return ParseNumber();
                throw new FormatException("unexpected " + c);
            }

            Dictionary<string, object> ParseObject()
            {
                var dict = new Dictionary<string, object>();
                pos++;
                if (Take('}'))
                    return dict;
                do
                {
                    SkipSpace();
                    if (AtEnd || text[pos] != '"')
                        throw new FormatException("expected a key");
                    string key = ParseString();
                    if (!Take(':'))
                        throw new FormatException("expected :");
                    dict[key] = ParseValue();
                } while (Take(','));
                if (!Take('}'))
                    throw new FormatException("expected }");
                return dict;
            }

            List<object> ParseArray()
            {
                var list = new List<object>();
                pos++;
                if (Take(']'))
                    return list;
                do
                    list.Add(ParseValue());
                while (Take(','));
                if (!Take(']'))
                    throw new FormatException("expected ]");
                return list;
            }

            string ParseString()
            {
                var sb = new StringBuilder();
                pos++;
                for (char c = Next(); c != '"'; c = Next())
                {
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    c = Next();
                    int escape = "\"\\/bfnrt".IndexOf(c);
                    if (escape >= 0)
                        sb.Append("\"\\/\b\f\n\r\t"[escape]);
                    else if (c == 'u')
                    {
                        sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        pos += 4;
                    }
                    else
                        throw new FormatException("bad escape");
                }
                return sb.ToString();
            }

            object ParseNumber()
            {
                int start = pos;
                while (!AtEnd && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
                    pos++;
                string s = text.Substring(start, pos - start);
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long l))
                    return l;
                return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }
    }
}
