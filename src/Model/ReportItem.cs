using System.Collections.Generic;
using EA;

namespace BrilaRa.Model
{
    /// <summary>
    /// One entry of a report to the host's output window, about an element or with a plain text,
    /// with its sub-entries.
    /// </summary>
    public interface IReportItem
    {
        string Description { get; }
        Element Element { get; }
        IList<IReportItem> ChildItems { get; }
    }

    public class ReportItem : IReportItem
    {
        public ReportItem(Element element)
        {
            Element = element;
            Description = element.Name;
        }

        public ReportItem(string description)
        {
            Description = description;
        }

        public string Description { get; }
        public Element Element { get; }
        public IList<IReportItem> ChildItems { get; } = new List<IReportItem>();
    }

    public class ReportChildItem : ReportItem
    {
        public ReportChildItem(string description) : base(description)
        {
        }
    }
}
