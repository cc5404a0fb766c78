using System;

namespace BrilaRa.Functions.RuleExport.Exceptions
{
    /// <summary>
    /// A node, guard or tag of the activity that no Java code can be generated from.
    /// </summary>
    public class NodeParserException : Exception
    {
        public NodeParserException(string message) : base(message)
        {
        }
    }
}
