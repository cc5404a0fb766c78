/*
 * Marks parsers for action elements and adds nothing to the shared node parser base.
 */
using EA;

namespace BrilaRa.Functions.RuleExport.Parsers.ActionParsers
{
    internal abstract class ActionParser : NodeParser
    {
        public ActionParser(Element element) : base(element)
        {
        }
    }
}
