using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EA;

namespace BrilaRa.Model
{
    /// <summary>
    /// One entry of a model transformation: an existing element, or a name and type for an element
    /// that the transformation creates.
    /// </summary>
    public interface ITransformItem
    {
        string Name { get; set; }
        ElementTypes ElementType { get; set; }
        Element Element { get; set; }
        bool ShouldCreateDiagram { get; }
        IEnumerable<ITransformItem> GetChildItems();
    }

    /// <summary>
    /// A top-level item: it gets its own diagram and holds the child items placed on it.
    /// </summary>
    public class TransformItem : ITransformItem
    {
        public TransformItem(Element element, ElementTypes elementType) : this(elementType, element.Name)
        {
            Element = element;
        }

        public TransformItem(ElementTypes elementType, string name)
        {
            ElementType = elementType;
            Name = name;
        }

        public string Name { get; set; }
        public ElementTypes ElementType { get; set; }
        public Element Element { get; set; }
        public bool ShouldCreateDiagram { get { return true; } }
        public ObservableCollection<TransformChildItem> ChildItems { get; } = new ObservableCollection<TransformChildItem>();

        public IEnumerable<ITransformItem> GetChildItems()
        {
            return ChildItems;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An item below a top-level item; it is placed on its parent's diagram and has no children.
    /// </summary>
    public class TransformChildItem : ITransformItem
    {
        public TransformChildItem(ElementTypes elementType, string name)
        {
            ElementType = elementType;
            Name = name;
        }

        public string Name { get; set; }
        public ElementTypes ElementType { get; set; }
        public Element Element { get; set; }
        public TransformItem Parent { get; set; }
        public bool ShouldCreateDiagram { get { return false; } }

        public IEnumerable<ITransformItem> GetChildItems()
        {
            return Enumerable.Empty<ITransformItem>();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
