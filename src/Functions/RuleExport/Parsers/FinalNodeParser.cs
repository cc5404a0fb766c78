/*
 * Emits only a Java log line marking the end of a branch; the connector is not read.
 */
using EA;

namespace BrilaRa.Functions.RuleExport.Parsers
{
    internal class FinalNodeParser : NodeParser
    {
        public FinalNodeParser(Element element) : base(element)
        {
        }

        public override string parse(Connector connector)
        {
            return JavaCodeSnippets.GetLoggingSnippet("Branch terminated");
        }
    }
}
