/*
 * Turns a start-rule action into Java that logs and then sets the flag named isEnabled plus the
 * element's name to true, e.g. element Night gives isEnabledNight = true;
 */
using EA;
using BrilaRa.Functions.RuleExport.Parsers;
using System;

namespace BrilaRa.Functions.RuleExport.Parsers.ActionParsers
{
    internal class StartRuleActionParser : NodeParser
    {
        public StartRuleActionParser(Element element) : base(element)
        {
        }

        public override string parse(Connector connector)
        {
            // Get Rule Name
            var ruleName = element.Name;

            // Code snippets
            return JavaCodeSnippets.GetLoggingSnippet("starting rule " + ruleName)
                + "isEnabled" + ruleName + " = " + "true" + ";" + Environment.NewLine;
        }
    }
}
