using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using BrilaRa.Logic;
using EA;

namespace Toolbox.Core.Helpers
{
    public static class Extensions
    {
        /// <summary>
        /// The text with letters and digits only, e.g. for a name in a file or Java project.
        /// </summary>
        public static string removeSpecialCharacters(this string text)
        {
            return Regex.Replace(text, "[^a-zA-Z0-9]", "");
        }

        /// <summary>
        /// The repository's elements of the given type (Object_Type), e.g. "Activity".
        /// </summary>
        public static List<T> ExtractElementsByType<T>(this Repository repository, string type)
        {
            string answer = repository.SQLQuery("select Object_ID from t_object where Object_Type = '" + DBLogic.EscapeSqlString(type) + "'");
            return XDocument.Parse(answer).Descendants("Object_ID")
                .Select(id => (T)(object)repository.GetElementByID(int.Parse(id.Value))).ToList();
        }
    }
}
