/*
 * Base for decision parsers, whose constructors fill validGuards with the connector guards they
 * accept.
 */
using EA;
using System.Collections.Generic;

namespace BrilaRa.Functions.RuleExport.Parsers.DecisionParsers
{
    internal abstract class DecisionParser : NodeParser
    {
        protected HashSet<string> validGuards;

        public DecisionParser(Element element) : base(element)
        {
        }
    }
}
