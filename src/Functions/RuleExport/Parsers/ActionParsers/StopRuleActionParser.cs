/*
 * Works like the start-rule parser but sets the flag to false, e.g. element Night gives
 * log("stopping rule Night"); then isEnabledNight = false;
 */
using EA;
using System;

namespace BrilaRa.Functions.RuleExport.Parsers.ActionParsers
{
    internal class StopRuleActionParser : ActionParser
    {
        public StopRuleActionParser(Element element) : base(element)
        {
        }

        public override string parse(Connector connector)
        {
            // Get Rule Name
            var ruleName = element.Name;

            // Code snippets
            return JavaCodeSnippets.GetLoggingSnippet("stopping rule " + ruleName)
                + "isEnabled" + ruleName + " = " + "false" + ";" + Environment.NewLine;
        }
    }
}
