/*
 * Converts between JSON text and plain .NET collections using a recursive-descent parser and a
 * writer. Decoding walks the string with one index and one success flag, both passed by ref.
 * ParseValue peeks at the next non-whitespace character and dispatches to the object, array,
 * string or number parser, which call ParseValue back for nested values. Any failure clears the
 * flag, and JsonDecode then returns null. Encoding recurses through WriteValue, picking the JSON
 * form from each value's runtime type and escaping text in WriteString.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// Small JSON reader and writer: objects are Hashtable, arrays ArrayList, numbers double.
/// Malformed text decodes to null instead of throwing.
/// </summary>
public static class DDMiniJSON {
    public static object JsonDecode(string json) {
        if (json == null) {
            return null;
        }

        int index = 0;
        bool success = true;
        // Skipping trailing whitespace lets index reach the end for text such as "[1] " followed
        // by a newline.
        object value = ParseValue(json, ref index, ref success);
        Next(json, ref index);

        // Anything but whitespace after the value makes the whole text malformed.
        if (success == false || index != json.Length) {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Produces compact JSON with no added whitespace; enums and other fallback types decode back
    /// as strings.
    /// </summary>
    public static string JsonEncode(object json) {
        StringBuilder builder = new StringBuilder();
        WriteValue(json, builder);
        return builder.ToString();
    }

    // ===============================================
    // Decoding
    // ===============================================
    private static object ParseValue(string json, ref int index, ref bool success) {
        char c = Next(json, ref index);
        // Empty or whitespace-only text ends here, because Next has already run past the end.
        if (index >= json.Length) {
            success = false;
            return null;
        } else if (c == '{') {
            return ParseObject(json, ref index, ref success);
        } else if (c == '[') {
            return ParseArray(json, ref index, ref success);
        } else if (c == '"') {
            return ParseString(json, ref index, ref success);
        } else if (c == '-' || (c >= '0' && c <= '9')) {
            return ParseNumber(json, ref index, ref success);
        } else if (string.CompareOrdinal(json, index, "true", 0, 4) == 0) {
            index += 4;
            return true;
        } else if (string.CompareOrdinal(json, index, "false", 0, 5) == 0) {
            index += 5;
            return false;
        } else if (string.CompareOrdinal(json, index, "null", 0, 4) == 0) {
            index += 4;
            return null;
        }

        success = false;
        return null;
    }

    private static Hashtable ParseObject(string json, ref int index, ref bool success) {
        Hashtable table = new Hashtable();
        // Steps past the opening brace, which ParseValue only peeked at.
        index++;
        if (Next(json, ref index) == '}') {
            index++;
            return table;
        }

        // Each member must begin with a quoted name, so a trailing comma before } ends the loop
        // and fails the object.
        while (Next(json, ref index) == '"') {
            string key = ParseString(json, ref index, ref success);
            if (success == false || Next(json, ref index) != ':') {
                break;
            }
            index++;

            object value = ParseValue(json, ref index, ref success);
            if (success == false) {
                break;
            }
            // A repeated name overwrites the earlier value.
            table[key] = value;

            char c = Next(json, ref index);
            // The separator or closing brace is consumed before it is tested, so index always
            // moves past it.
            index++;
            if (c == '}') {
                return table;
            } else if (c != ',') {
                break;
            }
        }

        // Reached only on malformed input; the partly built table is dropped.
        success = false;
        return null;
    }

    private static ArrayList ParseArray(string json, ref int index, ref bool success) {
        ArrayList list = new ArrayList();
        index++;
        // An empty array is handled here; otherwise a value is required, so "[1,]" fails in
        // ParseValue on the ].
        if (Next(json, ref index) == ']') {
            index++;
            return list;
        }

        while (true) {
            object value = ParseValue(json, ref index, ref success);
            if (success == false) {
                break;
            }
            list.Add(value);

            char c = Next(json, ref index);
            index++;
            if (c == ']') {
                return list;
            } else if (c != ',') {
                break;
            }
        }

        success = false;
        return null;
    }

    /// <summary>
    /// Called with index on the opening quote; returns with index just past the closing quote.
    /// </summary>
    private static string ParseString(string json, ref int index, ref bool success) {
        StringBuilder builder = new StringBuilder();
        index++;

        while (index < json.Length) {
            char c = json[index++];
            if (c == '"') {
                return builder.ToString();
            }
            if (c != '\\') {
                builder.Append(c);
                continue;
            }
            if (index >= json.Length) {
                break;
            }

            // Simple escapes map position by position: \" \\ \/ \b \f \n \r \t.
            c = json[index++];
            // The position in this list picks the character from the parallel list on the next
            // line; for example, 'n' at position 5 appends a newline.
            int escape = "\"\\/bfnrt".IndexOf(c);
            int code;
            if (escape >= 0) {
                builder.Append("\"\\/\b\f\n\r\t"[escape]);
            } else if (c == 'u' && index + 4 <= json.Length &&
                       int.TryParse(json.Substring(index, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) {
                builder.Append((char)code);
                index += 4;
            } else {
                break;
            }
        }

        // The closing quote was never found.
        success = false;
        return null;
    }

    private static object ParseNumber(string json, ref int index, ref bool success) {
        int start = index;
        // Takes every character that can appear in a number and lets double.TryParse judge the
        // result; "1.2.3" is taken whole and rejected, and a lone "-" fails too.
        while (index < json.Length && "0123456789+-.eE".IndexOf(json[index]) >= 0) {
            index++;
        }

        double number;
        if (double.TryParse(json.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number) == false) {
            success = false;
            return null;
        }
        // Integers are also returned as double, so values above 2^53 lose precision.
        return number;
    }

    // Skips whitespace and returns the character there ('\0' at the end of the text).
    private static char Next(string json, ref int index) {
        // Only space, tab, newline and carriage return count as whitespace.
        while (index < json.Length && (json[index] == ' ' || json[index] == '\t' || json[index] == '\n' || json[index] == '\r')) {
            index++;
        }
        // At the end no structural character is returned, so each caller goes down its failure
        // path.
        return index < json.Length ? json[index] : '\0';
    }

    // ===============================================
    // Encoding
    // ===============================================
    private static void WriteValue(object value, StringBuilder builder) {
        if (value == null) {
            builder.Append("null");
        } else if (value is string || value is char) {
            WriteString(value.ToString(), builder);
        } else if (value is bool) {
            builder.Append((bool)value ? "true" : "false");
        } else if (value is IDictionary) {
            IDictionary table = (IDictionary)value;
            builder.Append('{');
            bool first = true;
            // Keys come out in the dictionary's enumeration order and pass through ToString, so
            // non-string keys are written as strings.
            foreach (DictionaryEntry entry in table) {
                if (first == false) {
                    builder.Append(',');
                }
                first = false;
                WriteString(entry.Key.ToString(), builder);
                builder.Append(':');
                WriteValue(entry.Value, builder);
            }
            builder.Append('}');
        } else if (value is IList) {
            builder.Append('[');
            bool first = true;
            foreach (object item in (IList)value) {
                if (first == false) {
                    builder.Append(',');
                }
                first = false;
                WriteValue(item, builder);
            }
            builder.Append(']');
        } else if (value is double || value is float) {
            // Converting first lets the NaN and infinity test cover float too. The "R" format
            // round-trips the value, so 0.1 is written as 0.1 and reads back equal.
            double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            // JSON has no NaN or infinity.
            builder.Append(double.IsNaN(number) || double.IsInfinity(number) ? "null" : ((IFormattable)value).ToString("R", CultureInfo.InvariantCulture));
        } else if (value is int || value is long || value is short || value is byte || value is sbyte ||
                   value is uint || value is ulong || value is ushort || value is decimal) {
            // Invariant general formatting writes no group separators, and decimal keeps a dot
            // whatever the locale.
            builder.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
        } else {
            // Anything else (enums, BigInteger, dates...) is written as its text.
            WriteString(value.ToString(), builder);
        }
    }

    private static void WriteString(string text, StringBuilder builder) {
        builder.Append('"');
        foreach (char c in text) {
            // Quote, backslash and five control characters map by position to the escape letters
            // on the next line; a tab at position 6 becomes \t. The slash is written unescaped.
            int escape = "\"\\\b\f\n\r\t".IndexOf(c);
            if (escape >= 0) {
                builder.Append('\\').Append("\"\\bfnrt"[escape]);
            } else if (c < ' ') {
                builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
            } else {
                builder.Append(c);
            }
        }
        builder.Append('"');
    }
}
