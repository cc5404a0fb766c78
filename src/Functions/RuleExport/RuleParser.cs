using System;
using System.Linq;
using EA;
using BrilaRa.Functions.RuleExport.Parsers;
using BrilaRa.Functions.RuleExport.Parsers.DecisionParsers;

namespace BrilaRa.Functions.RuleExport
{
    /// <summary>
    /// Turns the activity on the current diagram into Java code: from its initial node along the
    /// outgoing flows, the code of each node, with the brace a decision opens closed after its
    /// branch.
    /// </summary>
    public class RuleParser
    {
        private readonly Repository repository;

        public RuleParser(Repository repository)
        {
            this.repository = repository;
        }

        public string parse()
        {
            Element initialNode = this.repository.GetCurrentDiagram().DiagramObjects.Cast<DiagramObject>()
                .Select(diagramObject => this.repository.GetElementByID(diagramObject.ElementID))
                .First(element => element.Type == "StateNode" && element.Subtype == 100);
            return this.parse(initialNode);
        }

        private string parse(Element element)
        {
            NodeParser parser = NodeParserFactory.GetNodeParser(element);
            var outgoing = element.Connectors.Cast<Connector>().Where(connector => connector.ClientID == element.ElementID).ToList();
            if (outgoing.Count == 0)
            {
                return parser.parse(null);
            }

            string code = "";
            foreach (Connector connector in outgoing)
            {
                code += parser.parse(connector) + this.parse(this.repository.GetElementByID(connector.SupplierID));
                if (parser is DecisionParser)
                {
                    code += "}" + Environment.NewLine;
                }
            }
            return code;
        }
    }
}
