/*
 * Static helpers for the rule parsers: string cleanup for Java literals, case-insensitive tag
 * lookups on elements and connectors, and name checks.
 */
using EA;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BrilaRa.Functions.RuleExport.Parsers
{
    public static class ParseHelper
    {
        public static string sanitizeString(string str)
        {
            // Drops every double quote and backslash, e.g. a "b"\c becomes a bc.
            return str.Replace("\"", "").Replace("\\", "");
        }

        public static string getConnectorTagValue(Collection tags, string key)
        {
            // Returns the value of the first tag whose name equals key ignoring case, or an empty
            // string when none does.
            for (short i = 0; i < tags.Count; i++)
            {
                ConnectorTag tag = (ConnectorTag)tags.GetAt(i);
                if (tag.Name.ToLower().Equals(key.ToLower()))
                {
                    return tag.Value;
                }
            }
            return "";
        }

        public static string getTaggedValue(Collection tags, string key)
        {
            // Does the same lookup over an element's tagged values.
            for (short i = 0; i < tags.Count; i++)
            {
                TaggedValue tag = (TaggedValue)tags.GetAt(i);
                if (tag.Name.ToLower().Equals(key.ToLower()))
                {
                    return tag.Value;
                }
            }
            return "";
        }

        /// <summary>
        /// determine wether the names of the given elements are unique or not
        /// </summary>
        /// <param name="elements">The elements to check</param>
        public static bool areElementNamesUnique(List<Element> elements)
        {
            HashSet<string> names = new HashSet<string>();

            foreach (Element element in elements)
            {
                names.Add(element.Name);
            }

            // Duplicates collapse in the set, so names A, B, A give 2 against 3 and return false;
            // the comparison is case-sensitive.
            return (elements.Count == names.Count);
        }

        public static bool onlyContainsLetters(string str)
        {
            // Matches one or more ASCII letters only, so an empty string or one with digits,
            // spaces or accented letters returns false.
            Regex r = new Regex("^[a-zA-Z]+$");
            return r.IsMatch(str);
        }
    }
}
