/*
 * Emits only a Java log line saying rule checking has started; the connector is not read.
 */
using EA;

namespace BrilaRa.Functions.RuleExport.Parsers
{
    internal class InitNodeParser : NodeParser
    {
        public InitNodeParser(Element element) : base(element)
        {
        }

        public override string parse(Connector connector)
        {
            return JavaCodeSnippets.GetLoggingSnippet("checking rule...");
        }
    }
}
