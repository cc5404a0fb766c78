using System.Collections.Generic;
using System.Text.RegularExpressions;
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
        /// The repository's elements of the given type, e.g. "Activity": those of every package
        /// and sub-package, and those nested in other elements.
        /// </summary>
        public static List<T> ExtractElementsByType<T>(this Repository repository, string type)
        {
            var found = new List<T>();
            foreach (Package model in repository.Models)
            {
                AddElementsByType(model, type, found);
            }
            return found;
        }

        private static void AddElementsByType<T>(Package package, string type, List<T> found)
        {
            AddElementsByType(package.Elements, type, found);
            foreach (Package child in package.Packages)
            {
                AddElementsByType(child, type, found);
            }
        }

        private static void AddElementsByType<T>(Collection elements, string type, List<T> found)
        {
            foreach (Element element in elements)
            {
                if (element.Type == type)
                {
                    found.Add((T)(object)element);
                }
                AddElementsByType(element.Elements, type, found);
            }
        }
    }
}
