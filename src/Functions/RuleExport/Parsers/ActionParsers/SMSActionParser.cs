/*
 * Emits a single fixed Java log statement for an SMS action element; neither the element's tags
 * nor the connector are read.
 */
using EA;

namespace BrilaRa.Functions.RuleExport.Parsers.ActionParsers
{
    internal class SMSActionParser : ActionParser
    {
        public SMSActionParser(Element element) : base(element)
        {
        }

        public override string parse(Connector connector)
        {
            return JavaCodeSnippets.GetLoggingSnippet("SMSAction not implemented yet");
        }
    }
}
