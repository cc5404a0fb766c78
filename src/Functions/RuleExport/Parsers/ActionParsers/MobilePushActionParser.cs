/*
 * Turns a push-notification action element into Java code. It reads the TITLE, BODY and TYPE
 * tagged values, rejects any that is missing or empty, and requires TYPE to parse as an integer.
 * It then emits a log line followed by a MobilePushAction.push call, and every failure is a
 * NodeParserException naming the element.
 */
using EA;
using BrilaRa.Functions.RuleExport.Exceptions;
using System;

namespace BrilaRa.Functions.RuleExport.Parsers.ActionParsers
{
    internal class MobilePushActionParser : ActionParser
    {
        const string TAG_TITLE = "TITLE";
        const string TAG_BODY = "BODY";
        const string TAG_TYPE = "TYPE";

        public MobilePushActionParser(Element element) : base(element)
        {
        }

        public override string parse(Connector connector)
        {
            // Get Title
            var title = ParseHelper.getTaggedValue(element.TaggedValues, TAG_TITLE);
            // getTaggedValue returns an empty string when no tag matches, so an absent tag and a
            // blank one fail the same way.
            if (string.IsNullOrEmpty(title))
            {
                throw new NodeParserException("Tag " + TAG_TITLE + " is missing or empty for '" + element.Name + "'.");
            }

            // Get Body
            var body = ParseHelper.getTaggedValue(element.TaggedValues, TAG_BODY);
            if (string.IsNullOrEmpty(body))
            {
                throw new NodeParserException("Tag " + TAG_BODY + " is missing or empty for '" + element.Name + "'.");
            }

            // Get Type
            var type = ParseHelper.getTaggedValue(element.TaggedValues, TAG_TYPE);
            if (string.IsNullOrEmpty(type))
            {
                throw new NodeParserException("Tag " + TAG_TYPE + " is missing or empty for '" + element.Name + "'.");
            }

            // Parse the Type Tag
            int typeInt;
            // int.Parse accepts a sign and surrounding whitespace; values like 3.5, abc or ones
            // beyond the int range throw and come back as a NodeParserException.
            try
            {
                typeInt = int.Parse(type);
            }
            catch (Exception)
            {
                throw new NodeParserException("Tag " + TAG_TYPE + " is not an integer for '" + element.Name + "'.");
            }
            
            // Title and body lose quotes and backslashes before being wrapped in Java quotes, e.g.
            // title Alarm, body Door "open" and TYPE 2 give MobilePushAction.push("Alarm", "Door
            // open", 2);
            return JavaCodeSnippets.GetLoggingSnippet("Sending MobilePushNotification...")
                   + "MobilePushAction.push(" + "\"" + ParseHelper.sanitizeString(title) + "\", "
                   + "\"" + ParseHelper.sanitizeString(body) + "\", " + typeInt + ")" + ";" + Environment.NewLine;
        }
    }
}
