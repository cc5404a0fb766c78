/*
 * Base of all node parsers: holds the model element and turns one connector into a Java fragment.
 */
using EA;

namespace BrilaRa.Functions.RuleExport.Parsers
{
    internal abstract class NodeParser
    {
        protected Element element;

        public abstract string parse(Connector connector);

        protected NodeParser(Element element)
        {
            this.element = element;
        }   
    }
}
