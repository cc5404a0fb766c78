/*
 * Chooses the parser for a model element from its type and subtype, and for decisions and actions
 * from its stereotype as well. Type and subtype are checked first: StateNode with subtype 100 or
 * 101 gives the initial or final parser, and Decision or Action with subtype 0 goes on to a
 * stereotype switch. Anything unmatched throws a NodeParserException naming the element.
 */
using EA;
using BrilaRa.Functions.RuleExport.Exceptions;
using BrilaRa.Functions.RuleExport.Parsers.ActionParsers;
using BrilaRa.Functions.RuleExport.Parsers.DecisionParsers;

namespace BrilaRa.Functions.RuleExport.Parsers
{
    internal static class NodeParserFactory
    {
        public static NodeParser GetNodeParser(Element element)
        {
            // The type comparison is exact and case-sensitive, unlike the stereotype comparison
            // below.
            if (element.Type.Equals("StateNode") && element.Subtype == 100)
            {
                return new InitNodeParser(element);
            }
            if (element.Type.Equals("StateNode") && element.Subtype == 101)
            {
                return new FinalNodeParser(element);
            }
            if (element.Type.Equals("Decision") && element.Subtype == 0)
            {
                return getDecisionParser(element);
            }
            if (element.Type.Equals("Action") && element.Subtype == 0)
            {
                return getActionParser(element);
            }

            throw new NodeParserException("Use of invalid Object type '" + element.Type + "' for Element named '"
                                     + element.Name + "'.");
        }

        private static NodeParser getActionParser(Element element)
        {
            var stereotype = element.Stereotype;

            // Stereotypes are lowercased before matching, so MobilePushAction and mobilepushaction
            // select the same parser.
            switch (stereotype.ToLower())
            {
                case "mobilepushaction":
                    return new MobilePushActionParser(element);
                case "smsaction":
                    return new SMSActionParser(element);
                case "stopruleaction":
                    return new StopRuleActionParser(element);
                case "startruleaction":
                    return new StartRuleActionParser(element);

                default:
                    // This message shows the stereotype lowercased, whereas the decision error
                    // below shows it as written.
                    throw new NodeParserException("Invalid Action Sterotype '" + stereotype.ToLower() + "' for Action named '"
                                                  + element.Name + "'.");
            }
        }

        private static NodeParser getDecisionParser(Element element)
        {
            var stereotype = element.Stereotype;

            // Only time and button decisions are recognised, in any letter case.
            switch (stereotype.ToLower())
            {
                case "time":
                    return new TimeDecisionParser(element);
                case "button":
                    return new ButtonDecisionParser(element);

                default:
                    throw new NodeParserException("Invalid Decision Stereotype '" + element.Stereotype
                                                  + "' for Element named '" + element.Name + "'.");
            }
        }
    }
}
