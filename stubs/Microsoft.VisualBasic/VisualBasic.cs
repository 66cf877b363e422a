// 代替実装（stub）: Debian の Mono には Microsoft.VisualBasic.dll が無く、NuGet にも .NET Framework 向けの
// TextFieldParser と Strings.StrConv を持つパッケージが無いため、ImportItemMapping が呼ぶ分だけをここに置く。
// Windows（.NET Framework）では本物の Microsoft.VisualBasic を参照し、このファイルはビルドに含めない。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic
{
    /// <summary>文字列変換の種類（Narrow : 全角を半角に）</summary>
    public enum VbStrConv
    {
        None = 0,
        Narrow = 8,
    }

    public static class Strings
    {
        /// <summary>
        /// 全角の英数字・記号・空白・カタカナを半角に変換する（VbStrConv.Narrow のみ）
        /// </summary>
        public static string StrConv(string str, VbStrConv conversion, int localeID = 0)
        {
            // Any conversion other than Narrow comes back unchanged in this stub, unlike the real
            // StrConv, which also carries out others such as Wide or UpperCase; localeID is
            // ignored here.
            if (str == null || conversion != VbStrConv.Narrow)
            {
                return str;
            }
            StringBuilder sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                if (c >= '\uFF01' && c <= '\uFF5E')
                {
                    sb.Append((char)(c - 0xFEE0));
                }
                else if (c == '\u3000')
                {
                    sb.Append(' ');
                }
                else
                {
                    sb.Append(NarrowKana(c));
                }
            }
            return sb.ToString();
        }

        private const string WideKana = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";
        private const string VoicedKana = "ガギグゲゴザジズゼゾダヂヅデドバビブベボ";
        private const string SemiVoicedKana = "パピプペポ";

        private static string NarrowKana(char c)
        {
            int i = WideKana.IndexOf(c);
            if (i >= 0)
            {
                return ((char)('\uFF61' + i)).ToString();
            }
            if (c == 'ヴ')
            {
                return "\uFF73\uFF9E";
            }
            if (VoicedKana.IndexOf(c) >= 0 || SemiVoicedKana.IndexOf(c) >= 0)
            {
                string baseKana = ((char)(c - (VoicedKana.IndexOf(c) >= 0 ? 1 : 2))).ToString();
                return NarrowKana(baseKana[0]) + (VoicedKana.IndexOf(c) >= 0 ? "\uFF9E" : "\uFF9F");
            }
            return c.ToString();
        }
    }
}

namespace Microsoft.VisualBasic.FileIO
{
    public enum FieldType
    {
        Delimited,
        FixedWidth,
    }

    /// <summary>
    /// 区切り文字形式のテキストを1レコードずつ読むパーサー（引用符で囲まれた項目内の区切り・改行・"" に対応）
    /// </summary>
    public class TextFieldParser : IDisposable
    {
        private readonly TextReader reader;

        public TextFieldParser(string path, Encoding defaultEncoding)
        {
            reader = new StreamReader(path, defaultEncoding);
        }

        /// <summary>
        /// TextFieldType is stored but never read, so FixedWidth input is still split on
        /// delimiters, unlike the real parser, which reads fixed-width fields.
        /// </summary>
        public FieldType TextFieldType { get; set; }
        /// <summary>
        /// Delimiters start as a single comma in this stub, whereas the real parser starts with
        /// none set.
        /// </summary>
        public string[] Delimiters { get; set; } = new string[] { "," };
        public bool HasFieldsEnclosedInQuotes { get; set; } = true;
        public bool TrimWhiteSpace { get; set; } = true;

        public bool EndOfData
        {
            get { return reader.Peek() < 0; }
        }

        public string[] ReadFields()
        {
            if (EndOfData)
            {
                return null;
            }
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            // A blank line is not skipped here and gives one empty field, whereas the real
            // ReadFields passes over blank lines.
            string line = reader.ReadLine();
            int i = 0;
            while (true)
            {
                if (i >= line.Length)
                {
                    if (quoted)
                    {
                        string next = reader.ReadLine();
                        if (next == null)
                        {
                            throw new MalformedLineException("閉じられていない引用符があります。");
                        }
                        field.Append('\n');
                        line = next;
                        i = 0;
                        continue;
                    }
                    fields.Add(Finish(field));
                    break;
                }
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i += 2;
                        continue;
                    }
                    if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                    i++;
                    continue;
                }
                string delimiter = MatchDelimiter(line, i);
                if (delimiter != null)
                {
                    fields.Add(Finish(field));
                    field.Clear();
                    i += delimiter.Length;
                    continue;
                }
                if (c == '"' && HasFieldsEnclosedInQuotes && field.ToString().Trim().Length == 0)
                {
                    field.Clear();
                    quoted = true;
                }
                else
                {
                    field.Append(c);
                }
                i++;
            }
            return fields.ToArray();
        }

        private string MatchDelimiter(string line, int index)
        {
            foreach (string delimiter in Delimiters)
            {
                if (string.CompareOrdinal(line, index, delimiter, 0, delimiter.Length) == 0)
                {
                    return delimiter;
                }
            }
            return null;
        }

        private string Finish(StringBuilder field)
        {
            string value = field.ToString();
            return TrimWhiteSpace ? value.Trim() : value;
        }

        public void Close()
        {
            reader.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class MalformedLineException : Exception
    {
        public MalformedLineException(string message) : base(message)
        {
        }
    }
}
