using System.Collections.Generic;
using EA;

namespace BrilaRa.Model
{
    /// <summary>
    /// A model element with its package, its type in the TELTETIX hierarchy and the elements it is
    /// connected to. new ModelElement(null) is the model-wide entry.
    /// </summary>
    public class ModelElement : ElementContainer
    {
        public ModelElement(Element element, Package package = null)
        {
            Element = element;
            Package = package;
        }

        public List<Element> ConnectedToElements { get; } = new List<Element>();
        public ElementTypes ElementType { get; set; }
    }
}
