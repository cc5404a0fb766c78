/*
 * Turns a time decision and an outgoing connector into the opening line of a Java if block that
 * calls TimeDecision.before or after, passing the element's name as a 24-hour time.
 */
using EA;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BrilaRa.Functions.RuleExport.Exceptions;

namespace BrilaRa.Functions.RuleExport.Parsers.DecisionParsers
{
    internal class TimeDecisionParser : DecisionParser
    {
        public TimeDecisionParser(Element element) : base(element)
        {
            validGuards = new HashSet<string>();
            validGuards.Add("before");
            validGuards.Add("after");
        }

        public override string parse(Connector connector)
        {
            string snippet = "if(TimeDecision.";

            // Get Condition
            string guard = connector.TransitionGuard;
            // A null guard, another word, or a differently cased before or after throws.
            if (!validGuards.Contains(guard))
            {
                throw new NodeParserException("Invalid guard '" + guard + "' used on TimeDecision named '" +
                    element.Name + "'.");
            }

            // Get Time
            string time = element.Name;
            // Hours 0 to 23 with an optional leading zero and minutes always two digits: 7:05 and
            // 07:05 pass, while 24:00 and 7:5 fail. Guard after with name 07:30 gives
            // if(TimeDecision.after("07:30")) {
            Regex regex = new Regex(@"^([0-9]|0[0-9]|1[0-9]|2[0-3]):[0-5][0-9]$");
            if (!regex.IsMatch(time))
            {
                throw new NodeParserException("Invalid time value '" + time + "' used on TimeDecision named '" +
                    element.Name + "'.");
            }

            snippet += guard + "(\"" + time + "\")) {";
            return snippet + Environment.NewLine;
        }
    }
}
