// Stand-in for the host EA's automation objects: the SQL of Repository.SQLQuery and
// Repository.Execute. The add-in writes its SQL for an .eap file (Jet); the stand-in runs it on
// SQLite, so the few places where the two differ for that SQL are bridged here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EA
{
    internal static class SqlDialect
    {
        /// <summary>
        /// Rewrites a query written for an .eap file for SQLite: a trailing ";" goes, and in the
        /// string literal after LIKE, "*" and "?" are the wildcards, while "%" and "_" stand for
        /// themselves, as in Jet.
        /// </summary>
        internal static string Translate(string sql)
        {
            sql = (sql ?? "").Trim();
            while (sql.EndsWith(";", StringComparison.Ordinal))
            {
                sql = sql.Substring(0, sql.Length - 1).TrimEnd();
            }

            var result = new StringBuilder(sql.Length);
            string lastWord = null;
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int end = EndOfQuoted(sql, i, '\'');
                    string literal = sql.Substring(i + 1, end - i - 1);
                    if (lastWord == "LIKE")
                    {
                        bool escaped;
                        result.Append('\'').Append(LikePattern(literal, out escaped)).Append('\'');
                        if (escaped)
                        {
                            result.Append(" ESCAPE '\\'");
                        }
                    }
                    else
                    {
                        result.Append('\'').Append(literal).Append('\'');
                    }
                    i = end + 1;
                    lastWord = null;
                }
                else if (c == '"' || c == '`' || c == '[')
                {
                    int end = EndOfQuoted(sql, i, c == '[' ? ']' : c);
                    result.Append(sql, i, Math.Min(end + 1, sql.Length) - i);
                    i = end + 1;
                    lastWord = null;
                }
                else if (IsWordStart(c))
                {
                    int start = i;
                    while (i < sql.Length && IsWordPart(sql[i]))
                    {
                        i++;
                    }
                    string word = sql.Substring(start, i - start);
                    result.Append(word);
                    lastWord = word.ToUpperInvariant();
                }
                else
                {
                    result.Append(c);
                    if (!char.IsWhiteSpace(c))
                    {
                        lastWord = null;
                    }
                    i++;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// A Jet LIKE pattern as an SQLite one with "\" as escape character.
        /// </summary>
        private static string LikePattern(string pattern, out bool escaped)
        {
            escaped = false;
            var result = new StringBuilder(pattern.Length);
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                // Jet's [x] matches x itself, e.g. [*] a star.
                if (c == '[' && i + 2 < pattern.Length && pattern[i + 2] == ']')
                {
                    c = pattern[i + 1];
                    i += 2;
                    if (c == '%' || c == '_' || c == '\\')
                    {
                        result.Append('\\');
                        escaped = true;
                    }
                    result.Append(c);
                    continue;
                }
                switch (c)
                {
                    case '*':
                        result.Append('%');
                        break;
                    case '?':
                        result.Append('_');
                        break;
                    case '%':
                    case '_':
                    case '\\':
                        result.Append('\\').Append(c);
                        escaped = true;
                        break;
                    default:
                        result.Append(c);
                        break;
                }
            }
            return result.ToString();
        }

        private static int EndOfQuoted(string sql, int start, char close)
        {
            int i = start + 1;
            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    // A doubled quote stands for the quote itself.
                    if (close != ']' && i + 1 < sql.Length && sql[i + 1] == close)
                    {
                        i += 2;
                        continue;
                    }
                    return i;
                }
                i++;
            }
            return sql.Length;
        }

        private static bool IsWordStart(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        private static bool IsWordPart(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$';
        }

        /// <summary>
        /// The names written in the select list of a query (between its first SELECT and the FROM
        /// that belongs to it), as written.
        /// </summary>
        internal static List<string> SelectListNames(string sql)
        {
            var names = new List<string>();
            bool inList = false;
            int depth = 0;
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    i = EndOfQuoted(sql, i, '\'') + 1;
                }
                else if (c == '"' || c == '`' || c == '[')
                {
                    int end = EndOfQuoted(sql, i, c == '[' ? ']' : c);
                    if (inList)
                    {
                        names.Add(sql.Substring(i + 1, Math.Min(end, sql.Length) - i - 1));
                    }
                    i = end + 1;
                }
                else if (IsWordStart(c))
                {
                    int start = i;
                    while (i < sql.Length && IsWordPart(sql[i]))
                    {
                        i++;
                    }
                    string word = sql.Substring(start, i - start);
                    if (!inList)
                    {
                        inList = word.Equals("SELECT", StringComparison.OrdinalIgnoreCase);
                    }
                    else if (depth == 0 && word.Equals("FROM", StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                    else
                    {
                        names.Add(word);
                    }
                }
                else
                {
                    if (c == '(')
                    {
                        depth++;
                    }
                    else if (c == ')')
                    {
                        depth--;
                    }
                    i++;
                }
            }
            return names;
        }

        /// <summary>
        /// SQLite names a plain column of the answer as the table declares it; the .eap answer
        /// names it as the query writes it, e.g. "classifier" for the column Classifier.
        /// </summary>
        internal static string Spell(string reported, List<string> written)
        {
            if (written.Contains(reported, StringComparer.Ordinal))
            {
                return reported;
            }
            return written.FirstOrDefault(name => name.Equals(reported, StringComparison.OrdinalIgnoreCase)) ?? reported;
        }
    }
}
