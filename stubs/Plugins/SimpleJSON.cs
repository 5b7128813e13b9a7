// Stand-in for the SimpleJSON plug-in: a small JSON reader with the members HouseAd calls.
// An object's int index takes the value at that position.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();
        readonly string value;

        internal JSONNode(string value) { this.value = value; }

        internal void Add(string key, JSONNode node) { items.Add(new KeyValuePair<string, JSONNode>(key, node)); }

        public int Count { get { return items.Count; } }

        /// <summary>A missing entry reads as an empty node, as the plug-in's does.</summary>
        public JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index].Value : new JSONNode(null); } }

        /// <summary>
        /// Read-only in this stub; the plug-in's string indexer also has a setter that adds or
        /// replaces an entry.
        /// </summary>
        public JSONNode this[string key]
        {
            get
            {
                // With a repeated key, this stub answers the first entry parsed. The plug-in's
                // object keeps one entry per key, the last one parsed.
                foreach (var item in items) if (item.Key == key) return item.Value;
                return new JSONNode(null);
            }
        }

        public bool AsBool { get { bool b; return value != null && (bool.TryParse(value, out b) ? b : AsInt != 0); } }

        public int AsInt
        {
            get
            {
                double d;
                return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        public static implicit operator string(JSONNode node) { return node == null ? null : node.value; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            int i = 0;
            var node = Value(text, ref i);
            Skip(text, ref i);
            if (i != text.Length) throw new FormatException("JSON: unexpected text at " + i);
            return node;
        }

        static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static void Expect(string s, ref int i, char c)
        {
            Skip(s, ref i);
            if (i >= s.Length || s[i] != c) throw new FormatException("JSON: '" + c + "' expected at " + i);
            i++;
        }

        static JSONNode Value(string s, ref int i)
        {
            Skip(s, ref i);
            if (i >= s.Length) throw new FormatException("JSON: value expected at " + i);
            char c = s[i];
            if (c == '{' || c == '[')
            {
                var node = new JSONNode(null);
                char close = c == '{' ? '}' : ']';
                i++;
                Skip(s, ref i);
                if (i < s.Length && s[i] == close) { i++; return node; }
                while (true)
                {
                    string key = null;
                    if (c == '{')
                    {
                        Skip(s, ref i);
                        key = Str(s, ref i);
                        Expect(s, ref i, ':');
                    }
                    node.Add(key, Value(s, ref i));
                    Skip(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    Expect(s, ref i, close);
                    return node;
                }
            }
            if (c == '"') return new JSONNode(Str(s, ref i));
            int start = i;
            while (i < s.Length && "{}[],:".IndexOf(s[i]) < 0 && !char.IsWhiteSpace(s[i])) i++;
            string word = s.Substring(start, i - start);
            if (word.Length == 0) throw new FormatException("JSON: value expected at " + start);
            return new JSONNode(word == "null" ? null : word);
        }

        static string Str(string s, ref int i)
        {
            if (i >= s.Length || s[i] != '"') throw new FormatException("JSON: string expected at " + i);
            var sb = new StringBuilder();
            for (i++; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"') { i++; return sb.ToString(); }
                if (c != '\\') { sb.Append(c); continue; }
                c = s[++i];
                switch (c)
                {
                    case 'n': sb.Append('\n'); break;
                    case 't': sb.Append('\t'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u': sb.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber)); i += 4; break;
                    default: sb.Append(c); break;
                }
            }
            throw new FormatException("JSON: unterminated string");
        }
    }
}
