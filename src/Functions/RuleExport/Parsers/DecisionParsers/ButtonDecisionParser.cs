/*
 * Turns a button decision and one outgoing connector into the opening line of a Java if block. The
 * connector's guard must be pressed or notPressed, and its optional consume tag becomes the second
 * argument, defaulting to false. The block is left open with a brace, so the code that follows
 * goes inside it.
 */
using EA;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BrilaRa.Functions.RuleExport.Exceptions;

namespace BrilaRa.Functions.RuleExport.Parsers.DecisionParsers
{
    internal class ButtonDecisionParser : DecisionParser
    {
        public ButtonDecisionParser(Element element) : base(element)
        {
            // These are the guard names parse accepts, matched exactly and case-sensitively.
            validGuards = new HashSet<string>();
            validGuards.Add("pressed");
            validGuards.Add("notPressed");
        }

        public override string parse(Connector connector)
        {
            string snippet = "if(ButtonDecision.";

            // Get Condition
            string guard = connector.TransitionGuard;
            if (!validGuards.Contains(guard))
            {
                throw new NodeParserException("Invalid guard '" + guard + "' used on ButtonDecision named '" +
                                              element.Name + "'.");
            }

            // Get Decision Name
            string decisionName = element.Name;


            // Get Consume Tag
            string consume = "false";
            string consumeValue = ParseHelper.getConnectorTagValue(connector.TaggedValues, "consume");
            // An empty or absent tag keeps the default false, since getConnectorTagValue returns
            // an empty string when no tag matches.
            if (!string.IsNullOrEmpty(consumeValue))
            {
                // Only the whole value "true" or "false" passes and is written into the Java code.
                Regex regex = new Regex(@"^(true|false)$");
                if (!regex.IsMatch(consumeValue))
                {
                    throw new NodeParserException("Error Parsing CONSUME-Tag value '" + consumeValue + "' used on ButtonDecision named '" +
                                              element.Name + "'.");
                }

                consume = consumeValue;
            }

            // For guard pressed, element Btn1 and no consume tag this gives
            // if(ButtonDecision.pressed("Btn1", false)) {
            snippet += guard + "(\"" + decisionName + "\", " + consume + ")) {";

            return snippet + Environment.NewLine;
        }
    }
}
