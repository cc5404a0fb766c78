/*
 * Builds one Java log statement line, inserting the message between quotes as given.
 */
using System;

namespace BrilaRa.Functions.RuleExport.Parsers
{
    internal static class JavaCodeSnippets
    {
        public static string GetLoggingSnippet(string message)
        {
            return "log(\"" + message + "\");" + Environment.NewLine;
        }
    }
}
